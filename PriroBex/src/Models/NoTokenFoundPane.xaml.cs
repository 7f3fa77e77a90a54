/*
 * A pane that shows a no-token message and, when its handler fires, asks the main window to check
 * for the token again.
 */
using System.Windows.Controls;
using System.Windows;

namespace PriroBex.Models
{
    /// <summary>
    /// Interaction logic for NoTokenFoundPane.xaml
    /// </summary>
    public partial class NoTokenFoundPane : UserControl
    {
        private MainWindow _main;

        public NoTokenFoundPane(string v, MainWindow main)
        {
            this.InitializeComponent();
            this.Message.Text = v;
            _main = main;
        }

        /// <summary>
        /// CheckToken always runs on the UI thread. The call is direct when the handler is already
        /// there, and queued through the dispatcher otherwise.
        /// </summary>
        private void _reloadToken(object sender, RoutedEventArgs e)
        {
            if (this.Dispatcher.CheckAccess())
                _main.CheckToken();
            else
            {
                this.Dispatcher.BeginInvoke(new System.Action(() => _main.CheckToken()));
            }
        }
    }
}
