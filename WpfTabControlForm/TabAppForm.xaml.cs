/*
 * Hosts user controls as closable tabs in TabControl1 and runs the shared close sequence for them.
 * CreateTabItem wraps each control in a TabAppFormChild inside a CloseableTabItem, and can reuse
 * an open tab found by title or by control type name. Close requests arrive either as the bubbling
 * CloseTab event, caught by the handler added in the constructor, or through CloseActiveTabItem.
 * Both paths first call TabClosing on the hosted control if it implements ICloseTabItem, then
 * raise OnCloseTab, and remove the tab only when neither set Handled.
 */
namespace WpfTabControlForm
{
    using WpfTabControlForm.Class.VisualElement;
    using System; using System.Collections.Generic;
    using System.Linq;
    using System.Windows; using System.Windows.Controls; using System.Windows.Documents;
    using System.Windows.Ink;
    using System.Windows.Input; using System.Windows.Media; using System.Windows.Media.Animation;
    /// <summary>
    /// Interaction logic for TabAppForm.xaml
    /// </summary>
    public partial class TabAppForm
    {
        /// <summary>
        /// TabAppFormの閉じるボタンが押された際の委譲。
        /// </summary>
        /// <param name="source">TabControl。</param>
        /// <param name="args">Event Args。</param>
        public delegate void CloseTabHander(object source, RoutedEventArgs args);
        /// <summary>
        /// Holds the titles or control type names recorded by single-instance calls; one list
        /// serves both compare modes, and closing a tab leaves its entry in place.
        /// </summary>
        private readonly List<String> _tabItemRegisterList = new List<string>();

        /// <summary>
        /// TabAppFormの閉じるボタンが押された命令。
        /// </summary>
        public event CloseTabHander OnCloseTab;
        /// <summary>
        /// TabAppFormの閉じるボタンを押して、OnCloseTabイベントをコールする。
        /// </summary>
        /// <param name="args">Event Args。</param>
        public void InvokeOnCloseTab(RoutedEventArgs args)
        {
            if (OnCloseTab != null)
            {

                // Passes this window, not the tab control, as the source; a subscriber that sets
                // args.Handled keeps the tab open in both close paths.
                OnCloseTab(this, args);
            }

        }
        /// <summary>
        /// TabAppFormのタブコントロールを取得。
        /// </summary>
        /// <returns>TabAppFormのタブコントロール</returns>
        public TabControl TabControl()
        {
            return this.TabControl1;
        }

        /// <summary>
        /// TabAppFormの初期化。
        /// TabAppFormの閉じるボタンイベントをCloseTabメソッドに委譲。
        /// </summary>
        public TabAppForm()
        {
            this.InitializeComponent();
           
            // Registered on the window so that CloseTab bubbling up from any CloseableTabItem in
            // its tree reaches CloseTab.
            AddHandler(CloseableTabItem.CloseTabEvent, new RoutedEventHandler(CloseTab));

        }

        /// <summary>
        /// TabAppFormからタブアイテムの削除。
        /// </summary>
        /// <param name="source">閉じられるボタンを持ったタブ。</param>
        /// <param name="args">Event Args。</param>
        private void CloseTab(object source, RoutedEventArgs args)
        {

            // OriginalSource is the CloseableTabItem that raised the event, because
            // closeButton_Click passes itself as the source.
            var tabitem = args.OriginalSource as TabItem;
            if (tabitem != null)
            {
                var tabAppChild = tabitem.Content as TabAppFormChild;
                // The hosted control gets the first chance to veto by setting args.Handled;
                // controls that do not implement ICloseTabItem are skipped.
                var closeEvent = tabAppChild.UserControl1.Content as Class.EventModel.ICloseTabItem;
                if (closeEvent != null)
                {
                    closeEvent.TabClosing(source, args);
                }

                InvokeOnCloseTab(args);
                if (!args.Handled)
                {
                    var tabControl = tabitem.Parent as TabControl;
                    if (tabControl != null)
                        tabControl.Items.Remove(tabitem);
                }
            }

        }
        /// <summary>
        /// シングルインスタンス方式。
        /// </summary>
        public enum SingleInstanceCompareOption
        {
            /// <summary>
            /// タイプをもとに比較
            /// </summary>
            TypeCompare = 0,
            /// <summary>
            /// 見出しをもとに比較
            /// </summary>
            HeaderCompare = 1
        }
        private SingleInstanceCompareOption _singleInstanceCompare = SingleInstanceCompareOption.HeaderCompare;


        /// <summary>
        /// TabAppFormのシングルインスタンス方式。
        /// SingleInstanceCompareOption.HeaderCompare : タブアイテムの見出しが一致したら、すでに存在するタブアイテムをアクティベートする。
        /// SingleInstanceCompareOption.TypeCompare : タブアイテムを呼び出すユーザーコントロールのタイプが一致したら、すでに存在するタブアイテムをアクティベートする。
        /// default HeaderCompare
        /// </summary>
        public SingleInstanceCompareOption SingleInstanceCompare
        {
            get { return _singleInstanceCompare; }
            set { _singleInstanceCompare = value; }
        }
        /// <summary>
        /// TabAppFormにタブアイテムを追加。
        /// </summary>
        /// <param name="userControl">タブアイテムをアクティベートするユーザーコントロール。</param>
        /// <param name="tabName">タブアイテムの見出し。</param>
        /// <param name="singleInstance">タブアイテムが重複して呼び出されるのを防ぐ。</param>
        /// <param name="closeButtonVisibility">タブアイテムの閉じるボタンのVisibility。デフォルト　Visible</param>
        /// <param name="apendThisTabItem">true : タブアイテムを後ろに付け足す。false : 前に挿入。デフォルト　true</param>
        public void CreateTabItem(UserControl userControl, string tabName, bool singleInstance = false, Visibility closeButtonVisibility = Visibility.Visible, bool apendThisTabItem = true)
        {
            if (singleInstance)
            {
                if (this.SingleInstanceCompare == SingleInstanceCompareOption.HeaderCompare)
                {
                    // The first call for a title only records it and goes on to create the tab; a
                    // repeat call searches the open tabs and selects the first one whose
                    // TitleLabel text equals tabName, which is the full name rather than the
                    // shortened header.
                    var str = _tabItemRegisterList.Where(c => c == tabName).FirstOrDefault();
                    if (str == null) _tabItemRegisterList.Add(tabName);
                    else
                    {
                        // The loop casts every item, so each one must be a CloseableTabItem
                        // holding a TabAppFormChild. If the name is listed but its tab was closed,
                        // no item matches and the loop ends without returning, so a fresh tab is
                        // created and the name is not added again.
                        foreach (CloseableTabItem item in this.TabControl1.Items)
                        {
                            var tabAppChild = item.Content as TabAppFormChild;
                            if (tabAppChild.TitleLabel.Content.ToString() == tabName)
                            {
                                item.IsSelected = true;
                                return;
                            }
                        }
                    }
                }

                else
                {
                    // Compares by simple type name, so two types with the same name in different
                    // namespaces count as the same control.
                    string str = _tabItemRegisterList.Where(c => c == userControl.GetType().Name).FirstOrDefault();
                    if (str == null) _tabItemRegisterList.Add(userControl.GetType().Name);
                    else
                    {
                        foreach (CloseableTabItem item in this.TabControl1.Items)
                        {
                            var tabAppChild = item.Content as TabAppFormChild;
                            // Matches on the type of the control already hosted, so the
                            // userControl instance passed in is not used when an existing tab is
                            // selected.
                            if (tabAppChild.UserControl1.Content.GetType().Name == userControl.GetType().Name)
                            {
                                item.IsSelected = true;
                                return;
                            }
                        }
                    }
                }

            }
            var tabChild = new TabAppFormChild();
            tabChild.UserControl1.Content = userControl;
            tabChild.TitleLabel.Content = tabName;
            var tabItem = new CloseableTabItem();
            // Set before the item is added, so OnApplyTemplate can read it when the template is
            // applied.
            tabItem.CloseButtonVisibility = closeButtonVisibility;
            TextBlock tb = new TextBlock();
            // Names over 25 characters are cut: a 30-character name shows its first 25 characters
            // plus "..", 27 in all, while TitleLabel keeps the full name.
            tb.Text = tabName.Length > 25 ? tabName.Substring(0, 25) + ".." : tabName;
            tb.TextTrimming = TextTrimming.CharacterEllipsis;
            tb.TextWrapping = TextWrapping.NoWrap;
            tabItem.Header = tb;
            tabItem.Content = tabChild;
            // When false the item is inserted at index 0, so the newest tab appears first.
            if (apendThisTabItem)
                this.TabControl1.Items.Add(tabItem);
            else
                this.TabControl1.Items.Insert(0, tabItem);

            tabItem.IsSelected = true;
        }
        /// <summary>
        /// アクティベートされているタブアイテムのユーザーコントロールを取得。
        /// </summary>
        /// <returns>ユーザーコントロール</returns>
        public UserControl ActiveTabItemUserControl()
        {
            // This returns null when no tab is selected.
            var tabAppChild = TabControl1.SelectedContent as TabAppFormChild;
            // Returns the UserControl1 holder, whose Content is the control passed to
            // CreateTabItem, not that control itself.
            return tabAppChild?.UserControl1;
        }
        /// <summary>
        /// アクティベートされているタブアイテムの
        /// 見出しを取得、設定を行う。
        /// </summary>
        public string ActiveTabItemHeader
        {
            get
            {
                var tabitem = TabControl1.SelectedItem as CloseableTabItem;
                var tb = tabitem?.Header as TextBlock;
                // This returns the header text, which may be the shortened form rather than the
                // full title, or null when no tab is selected.
                return tb?.Text;
            }
            set
            {
                // Only the header is replaced, using the same 25-character cut as CreateTabItem;
                // TitleLabel keeps the creation title, and HeaderCompare still matches against it.
                // With no selected tab the value is ignored.
                TextBlock tb = new TextBlock();
                tb.Text = value.Length > 25 ? value.Substring(0, 25) + ".." : value;
                tb.TextTrimming = TextTrimming.CharacterEllipsis;
                tb.TextWrapping = TextWrapping.NoWrap;
                var tabitem = TabControl1.SelectedItem as CloseableTabItem;
                if (tabitem != null)
                    tabitem.Header = tb;

            }
        }

        /// <summary>
        /// アクティベートされているタブアイテムを閉じる。
        /// </summary>
        public void CloseActiveTabItem()
        {

            var tabitem = TabControl1.SelectedItem as CloseableTabItem;

            if (tabitem != null)
            {
                var tabAppChild = tabitem.Content as TabAppFormChild;
                var closeEvent = tabAppChild.UserControl1.Content as Class.EventModel.ICloseTabItem;
                // These are fresh args with no routed event, and TabControl1 is passed as the
                // source, whereas the event path passes the sender of its window handler.
                var args = new RoutedEventArgs();
                if (closeEvent != null)
                {
                    closeEvent.TabClosing(TabControl1, args);
                }

                InvokeOnCloseTab(args);
                // The same veto rule as CloseTab applies: either TabClosing or an OnCloseTab
                // subscriber can set Handled to keep the tab open.
                if (!args.Handled)
                {
                    var tabControl = tabitem.Parent as TabControl;
                    if (tabControl != null)
                        tabControl.Items.Remove(tabitem);
                }
            }


        }


    }

}
