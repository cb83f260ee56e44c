/*
 * Code-behind for a tab item's content; InitializeComponent builds its layout from the matching
 * XAML.
 */
namespace WpfTabControlForm
{
    /// <summary>
    /// TabAppFormのタブアイテムの中身。TitleLabelに見出し、UserControl1に画面を持つ。
    /// </summary>
    public partial class TabAppFormChild
    {
        public TabAppFormChild()
        {
            this.InitializeComponent();
        }
    }
}
