/*
 * Builds the tray icon's right-click menu and binds each item to a call on the main window. Items
 * that show a dialog run _open first so the window is visible. Re-checking the token and the HTML
 * viewer leave the window hidden. Exit is the only item that ends the process.
 */
using System.Windows;
using System.Windows.Forms;
using PriroBex.Models;
using TokenManager.Pkcs11Service;

namespace PriroBex.Common
{
    /// <summary>
    /// The tray icon's menu.
    /// </summary>
    public class ContextMenus
    {
        public ContextMenuStrip Create(MainWindow main, NotifyIcon trayIcon)
        {
            var menu = new ContextMenuStrip { Renderer = new MyRenderer() };
            menu.Items.Add("Mở Token Manager", null, (sender, e) => _open(main));
            menu.Items.Add("Kiểm tra lại Token", null, (sender, e) => main.CheckToken());
            menu.Items.Add("Thông tin Token", null, (sender, e) => { _open(main); main.ShowTokenInfo(); });
            menu.Items.Add("Kiểm tra cập nhật", null, (sender, e) => { _open(main); main.CheckAppUpdate(); });
            menu.Items.Add("Giới thiệu", null, (sender, e) => { _open(main); main.ShowAbout(); });
            menu.Items.Add(new ToolStripSeparator());
            menu.Items.Add("Công cụ quản trị", null, (sender, e) => { _open(main); new AdminTool().Show(); });
            menu.Items.Add("Trình xem HTML", null, (sender, e) => new Test.HtmlViewer().Show());
            menu.Items.Add(new ToolStripSeparator());
            menu.Items.Add("Thoát", null, (sender, e) =>
            {
                // Exit order: hide the icon, release the token connection, then shut down the WPF
                // application.
                trayIcon.Visible = false;
                TokenConnector.DisconnectToken();
                System.Windows.Application.Current.Shutdown();
            });
            return menu;
        }

        /// <summary>
        /// Brings the window back from the tray (closing only hides it there).
        /// </summary>
        private static void _open(MainWindow main)
        {
            main.ShowInTaskbar = true;
            main.Show();
            // Show alone leaves a minimized window minimized, so its state is reset before
            // Activate brings it to the front.
            main.WindowState = WindowState.Normal;
            main.Activate();
        }
    }
}
