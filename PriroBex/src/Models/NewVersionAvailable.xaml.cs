/*
 * Shows the server's update offer by binding to its response object. The update button replaces
 * this dialog with a DownloadUpdatePackage for the offered URL.
 */
using System.Windows;
using System.Windows.Controls;
using MaterialDesignThemes.Wpf;
using TokenManager.Updater;

namespace PriroBex.Models
{
    /// <summary>
    /// Interaction logic for NewVersionAvailable.xaml: shows the offered version; updating
    /// downloads its package.
    /// </summary>
    public partial class NewVersionAvailable : UserControl
    {
        private readonly ProductUpdater.UpdateResponse _update;

        public NewVersionAvailable(ProductUpdater.UpdateResponse update)
        {
            InitializeComponent();
            _update = update;
            DataContext = update.response;
        }

        private void Update(object sender, RoutedEventArgs e)
        {
            // This dialog is closed first so the RootDialog host is free for the download dialog.
            DialogHost.CloseDialogCommand.Execute(null, this);
            DialogHost.Show(new DownloadUpdatePackage(_update.response.url), "RootDialog");
        }
    }
}
