/*
 * Shows one ServerNotification in a centered, topmost window, rendering its Content string in a
 * browser control. The first navigation is the content load itself and is let through. Every later
 * navigation is cancelled, and only absolute http, https or mailto links are started through the
 * shell, outside the window.
 */
using System.Windows;
using System.Windows.Navigation;
using PriroBex.Models;

namespace PriroBex.Models
{
    /// <summary>
    /// Interaction logic for NewsViewer.xaml
    /// </summary>
    public partial class NewsViewer : Window
    {
        /// <summary>
        /// Stays false until the initial NavigateToString load has passed through the Navigating
        /// handler.
        /// </summary>
        private bool willNavigate;

        public NewsViewer(ServerNotification not)
        {
            InitializeComponent();
            this.DataContext = not;
            willNavigate = false;
            WebContent.NavigateToString(not.Content);
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.Topmost = true;
        }

        private void CloseWindow(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void WebBrowser1_Navigating(object sender, NavigatingCancelEventArgs e)
        {
            if (!willNavigate)
            {
                willNavigate = true;
                return;
            }
            // The cancel comes before the scheme check, so links with any other scheme are dropped
            // without opening anything.
            e.Cancel = true;
            if (!IsWebLink(e.Uri))
            {
                return;
            }
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo { FileName = e.Uri.AbsoluteUri });
        }

        private static bool IsWebLink(System.Uri uri)
        {
            if (uri == null || !uri.IsAbsoluteUri)
            {
                return false;
            }
            return uri.Scheme == System.Uri.UriSchemeHttp
                || uri.Scheme == System.Uri.UriSchemeHttps
                || uri.Scheme == System.Uri.UriSchemeMailto;
        }
    }
}
