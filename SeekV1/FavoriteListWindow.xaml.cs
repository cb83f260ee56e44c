using System.ComponentModel;
using SeekV1;

namespace WpfControlLibrary
{
    /// <summary>
    /// The agencies to keep in the results, one a line.
    /// </summary>
    public partial class FavoriteListWindow
    {
        public FavoriteListWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stores the list and hides the window, so that the Options menu can show it again.
        /// </summary>
        private void FavoriteListWindow_OnClosing(object sender, CancelEventArgs e)
        {
            MainWindowContext.FavoriteListString = FavoriteListTextBox.Text;
            e.Cancel = true;
            Hide();
        }
    }
}
