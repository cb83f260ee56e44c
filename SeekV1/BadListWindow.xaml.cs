using System.ComponentModel;
using SeekV1;

namespace WpfControlLibrary
{
    /// <summary>
    /// The agencies to leave out of the results, one a line.
    /// </summary>
    public partial class BadListWindow
    {
        public BadListWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stores the list and hides the window, so that the Options menu can show it again.
        /// </summary>
        private void BadListWindow_OnClosing(object sender, CancelEventArgs e)
        {
            MainWindowContext.BadListString = BadListTextBox.Text;
            e.Cancel = true;
            Hide();
        }
    }
}
