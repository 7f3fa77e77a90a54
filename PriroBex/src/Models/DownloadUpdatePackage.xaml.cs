/*
 * Downloads an update installer to the temp folder as soon as the dialog is built, showing bytes
 * and percent as data arrives. On success it turns the setup button from cancel into install. The
 * WebClient is started from a worker thread, so its progress and completion events can run off the
 * UI thread. Each handler therefore either writes the controls directly or posts the same work
 * through the Dispatcher. Install launches the downloaded file and exits the process.
 */
using Language;
using MaterialDesignThemes.Wpf;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using TokenManager.Pkcs11Service;
using TokenManager.Util;

namespace PriroBex.Models
{
    /// <summary>
    /// Interaction logic for DownloadUpdatePackage.xaml
    /// </summary>
    public partial class DownloadUpdatePackage : UserControl
    {
        /// <summary>
        /// One client serves each dialog. The download, the progress handlers and Cancel all share
        /// it, and Cancel disposes it.
        /// </summary>
        WebClient _client = new WebClient();

        public DownloadUpdatePackage(string uri)
        {
            InitializeComponent();
            StartDownload(uri);
        }

        private void StartDownload(string uriStr)
        {
            Uri uri = null;
            try
            {
                // A null, relative or malformed address throws here. The dialog then shows
                // FAIL_LOAD_DATA and never starts a download.
                uri = new Uri(uriStr);
            }
            catch (Exception)
            {
                this.percentageTxt.Text = LanguageUtil.GetInstance().GetValue(LanguageKey.FAIL_LOAD_DATA);
                return;
            }

            Thread thread = new Thread(() => {
                try
                {
                    // The handlers are attached before DownloadFileAsync starts, so no event from
                    // this download is missed.
                    _client.DownloadProgressChanged += ClientDownloadProgressChanged;
                    _client.DownloadFileCompleted += ClientDownloadFileCompleted;

                    String path = Path.GetTempPath() + "\\";
                    // Install rebuilds this same path, so the file name must match in both places.
                    this._client.DownloadFileAsync(uri, path + "NORVOVAN_TM_AN_update_package.exe");
                }
                catch (Exception)
                {
                }
            });
            thread.Start();
        }

        private void ClientDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            if (Dispatcher.CheckAccess())
            {
                double bytesIn = e.BytesReceived;
                double totalBytes = e.TotalBytesToReceive;

                // Example: 512 of 2,048 bytes gives 25. Math.Truncate then drops any fraction, so
                // 99.7 shows as 99 %.
                double percentage = bytesIn / totalBytes * 100;

                this.sizeTxt.Text = SystemUtil.BytesToString(e.BytesReceived) + "/" + SystemUtil.BytesToString(e.TotalBytesToReceive);
                this.percentageTxt.Text = Math.Truncate(percentage) + " %";
                this.progressbar.Value = int.Parse(Math.Truncate(percentage).ToString());
            }
            else {
                Dispatcher.BeginInvoke(
                    new Action(() =>
                    {
                        double bytesIn = e.BytesReceived;
                        double totalBytes = e.TotalBytesToReceive;

                        double percentage = bytesIn / totalBytes * 100;

                        this.sizeTxt.Text = SystemUtil.BytesToString(e.BytesReceived) + "/" + SystemUtil.BytesToString(e.TotalBytesToReceive);
                        this.percentageTxt.Text = Math.Truncate(percentage) + " %";
                        this.progressbar.Value = int.Parse(Math.Truncate(percentage).ToString());
                    })
                );
            }
            
        }

        private void ClientDownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            //Aborted
            if (e.Cancelled)
            {
                // A cancelled download comes from Cancel, which has already closed the dialog, so
                // nothing is updated.
                return;
            }
            // A failed download leaves nothing to install: the error is shown and the button still
            // cancels.
            if (e.Error != null)
            {
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    this.percentageTxt.Text = LanguageUtil.GetInstance().GetValue(LanguageKey.FAIL_LOAD_DATA);
                }));
                return;
            }

            if (Dispatcher.CheckAccess())
            {
                this.percentageTxt.Text = "Complete";
                this.sizeTxt.Text = "";
                // The later button appears only after a successful download.
                this.LaterBtn.Visibility = Visibility.Visible;

                this.SetupBtn.IsEnabled = true;
                this.SetupBtn.Content = LanguageUtil.GetInstance().GetValue(LanguageKey.INSTALL_UPDATE_PACKAGE);
                // Cancel is removed before Install is added, so a click installs without also
                // cancelling. The completion event fires once per download, so Install is attached
                // only once.
                this.SetupBtn.Click -= Cancel;
                this.SetupBtn.Click += Install;
            }
            else {
                Dispatcher.BeginInvoke(
                    new Action(() =>
                    {
                        this.percentageTxt.Text = "Complete";
                        this.sizeTxt.Text = "";
                        this.LaterBtn.Visibility = Visibility.Visible;

                        this.SetupBtn.IsEnabled = true;
                        this.SetupBtn.Content = LanguageUtil.GetInstance().GetValue(LanguageKey.INSTALL_UPDATE_PACKAGE);
                        this.SetupBtn.Click -= Cancel;
                        this.SetupBtn.Click += Install;
                    })
                );
            }
            
        }

        private void Install(object sender, RoutedEventArgs e)
        {
            String path = Path.GetTempPath() + "\\";
            path += "NORVOVAN_TM_AN_update_package.exe";

            try
            {
                // The installer is started before the token is disconnected and the process exits.
                // If starting fails, the exception text is shown and the application stays open.
                Process.Start(path);

                TokenConnector.DisconnectToken();
                Environment.Exit(0);
            }catch(Exception ex)
            {
                this.percentageTxt.Text = ex.Message;
            }
        }

        private void Cancel(object sender, RoutedEventArgs e)
        {
            try
            {
                // CancelAsync makes the completion event report Cancelled, which the completion
                // handler ignores.
                this._client.CancelAsync();
                this._client.Dispose();
                DialogHost.CloseDialogCommand.Execute(null, null);
            }catch(Exception)
            {

            }
        }
    }
}
