/*
 * First-run welcome screen that shows the app version, machine ID and Windows version, then hands
 * off to MainWindow. Either start button writes first_run as false to the app registry settings,
 * makes the main window's shell controls visible and calls MainWindow.CheckToken. Only
 * SendInfoAndStart passes true. Both handlers do this work directly on the UI thread, or queue it
 * through the Dispatcher otherwise.
 */
using log4net;
using System;
using System.Windows;
using System.Windows.Controls;

namespace PriroBex.Domain
{
    // Interaction logic for WellcomePage.xaml
    public partial class WellcomePage : UserControl
    {
        private MainWindow _main;

        public WellcomePage(MainWindow main)
        {
            InitializeComponent();
            _main = main;

            // A failure reading any of these values is logged and leaves the remaining labels
            // unset, so the page still opens.
            try
            {
                WellcomeVer.Text = "Phiên bản hiện tại " + TokenManager.Util.SystemUtil.GetAppRegKey("Version");
                AppVerLbl.Text = TokenManager.Util.SystemUtil.GetAppRegKey("Version");
                MachineIdLbl.Text = TokenManager.Util.SystemUtil.GetMotherBoardID();
                WindowsVerLbl.Text = TokenManager.Util.SystemUtil.GetWindowsVersion();
            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }
        }

        private void StartWithoutSendInfo(object sender, RoutedEventArgs e)
        {
            if (this.Dispatcher.CheckAccess())
            {
                _resetView();
                _main.CheckToken();
            }
            else
            {
                this.Dispatcher.BeginInvoke((Action)delegate ()
                {
                    _resetView();
                    _main.CheckToken();
                });
            }
        }

        /// <summary>
        /// Writes first_run as false and makes the main window's menu toggle, popup menu and footer
        /// visible. Both start handlers call this before the token check.
        /// </summary>
        private void _resetView()
        {
            TokenManager.Util.SystemUtil.SetAppRegKey("first_run", "false");
            _main.MenuToggleButton.Visibility = Visibility.Visible;
            _main.PopupMenu.Visibility = Visibility.Visible;
            _main.Footer.Visibility = Visibility.Visible;
        }

        private void SendInfoAndStart(object sender, RoutedEventArgs e)
        {
            if (this.Dispatcher.CheckAccess())
            {
                _resetView();
                _main.CheckToken(true);
            }
            else
            {
                this.Dispatcher.BeginInvoke((Action)delegate ()
                {
                    _resetView();
                    _main.CheckToken(true);
                });
            }
        }

        private static readonly ILog _log = LogManager.GetLogger(typeof(WellcomePage));
    }
}
