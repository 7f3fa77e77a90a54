/*
 * A test window that shows a fixed HTML fragment in the WebContent control as soon as it is built,
 * and closes itself from a routed event handler.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace PriroBex.Test
{
    /// <summary>
    /// Interaction logic for HtmlViewer.xaml
    /// </summary>
    public partial class HtmlViewer : Window
    {
        public HtmlViewer()
        {
            InitializeComponent();
            // The fragment declares UTF-8 so that its non-ASCII text renders correctly once loaded
            // from a string.
            WebContent.NavigateToString("<html><head><meta charset='UTF-8'></head><body><h4><span style='font-family: Arial;'>Hệ thống ký số tập trung</span></h4><p></p><ul><li><span style='font-family: Arial;'>Ký và kiểm tra chữ ký trên nhiều định dạng dữ liệu (xml, pdf, office, ...)</span></li><li><span style='font-family: Arial;'>Kết nối các thiết bị mật mã sử dụng private key (hsm, tmp, usb token, ...)</span></li><li><span style='font-family: Arial;'>...</span></li></ul><p></p></body></html>");
        }

        private void CloseWindow(object sender, RoutedEventArgs e)
        {
            // Handler wired in the XAML; it closes only this window.
            this.Close();
        }
    }
}
