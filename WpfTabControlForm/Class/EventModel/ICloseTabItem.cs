using System.Windows;

namespace WpfTabControlForm.Class.EventModel
{
    /// <summary>
    /// TabAppFormからタブアイテムの削除をするときに、それに対するユーザーコントロールに対するイベント
    /// </summary>
    public interface ICloseTabItem
    {
        /// <summary>
        /// TabAppFormからタブアイテムの削除をするときに、それに対するユーザーコントロールに対するイベントハンドラー
        /// </summary>
        void TabClosing(object source, RoutedEventArgs args);


    }
}
