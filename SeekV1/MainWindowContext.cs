/*
 * Holds application-wide state in static members: the favourite and bad agency lists as
 * newline-separated strings, which the job view's filters split into lines, and one lazily created
 * instance of each of the two list windows.
 */
using System.Windows;
using WpfControlLibrary;

namespace SeekV1
{
    public static class MainWindowContext
    {
        private static string _favoriteListString = string.Empty;
        public static string FavoriteListString 
        {
            get { return _favoriteListString; }
            set { _favoriteListString = value; }
        }

        private static string _badListString = string.Empty;
        public static string BadListString
        {
            get { return _badListString; }
            set { _badListString = value; }
        }

        static BadListWindow _badListWindow;
        public static BadListWindow BadListWindow
        {
            // Creates the window on first access and returns that same instance on every later
            // access.
            get { return _badListWindow ?? (_badListWindow = new BadListWindow()); }
        }

        static FavoriteListWindow _favoriteListWindow;
        public static FavoriteListWindow FavoriteListWindow
        {
            get { return _favoriteListWindow ?? (_favoriteListWindow = new FavoriteListWindow()); }
        }
    }
}
