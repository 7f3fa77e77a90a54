/*
 * Main tray-resident window that, once loaded, either shows a welcome page on first run or checks
 * for a connected USB token and offers its certificates. Token checks run on background threads
 * started from the Loaded handler or the public CheckToken overloads. A successful check with an
 * unlocked token starts follow-up jobs: CA chain check, renewal status, server notifications, and
 * optionally sending install info. A separate delayed thread asks the update server for a newer
 * version and shows a dialog if one exists. The window shares state across these threads through
 * _dialog and _sendInstallInfo.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using PriroBex.Models;
using PriroBex.Common;
using Language;
using System.Threading;
using TokenManager.Pkcs11Service;
using System.Windows.Shell;
using log4net;
using TokenManager.Util;
using TokenManager.Updater;
using MaterialDesignThemes.Wpf;
using System.Drawing;
using TokenManager.CspService;
using Microsoft.Win32;

namespace PriroBex
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Tray icon created with the window; its menu and image are set in the constructor, and
        /// _checkToken uses it for the connected balloon.
        /// </summary>
        private System.Windows.Forms.NotifyIcon trayIcon = new System.Windows.Forms.NotifyIcon();
        private System.Windows.Forms.ContextMenuStrip _iconContextMenu;
        /// <summary>
        /// Cleared only on the token-check branch of the Loaded handler, so while the welcome page
        /// is showing, a later Loaded event takes the first-run path again.
        /// </summary>
        private bool _firstLoadEvent = true;
        /// <summary>
        /// The dialog currently shown; background threads pass it to _closeDialog before showing
        /// the next pane.
        /// </summary>
        private UserControl _dialog;
        private bool _sendInstallInfo = false;

        private int _plugedTime = 0;

        private const int WM_DEVICECHANGE = 0x0219;
        private const int DBT_DEVICEARRIVAL = 0x8000;
        private const int DBT_DEVICEREMOVECOMPLETE = 0x8004;
        private Thread plugThread;
        
        public MainWindow()
        {
            InitializeComponent();
            // Places the window at the bottom-right of the primary screen, 40 device-independent
            // units above the bottom edge.
            Left = System.Windows.SystemParameters.PrimaryScreenWidth - Width;
            Top = System.Windows.SystemParameters.PrimaryScreenHeight - Height - 40;
            string value = SystemUtil.GetAppRegKey("first_run");
            // Treated as a first run unless the registry value equals "false" in any case: missing
            // or empty gives true, "FALSE" gives false, and "no" gives true.
            Boolean IsFirstRun = string.IsNullOrEmpty(value) || !"false".Equals(value.ToLower());
            DataContext = new MainWindowViewModel() { FirstRun= IsFirstRun };
            _iconContextMenu = new ContextMenus().Create(this, trayIcon);
            trayIcon.ContextMenuStrip = _iconContextMenu;
            trayIcon.Icon = Properties.Resources.Logo_NORVOVAN;
            trayIcon.Visible = true;
        }

        private void _startUpHandle(object sender, RoutedEventArgs routedEventArgs)
        {
            if (_firstLoadEvent)
            {
                // FirstRun is a bool, so this string is "True" or "False"; lowering it makes the
                // comparison match "true".
                string sendingInstallInfo = ((MainWindowViewModel)DataContext).FirstRun.ToString();
                // On the first run (no "first_run" key yet) the welcome page asks whether to send
                // the install details; otherwise startup takes the token-check branch below.
                if (string.IsNullOrEmpty(sendingInstallInfo) || "true".Equals(sendingInstallInfo.ToLower()))
                {
                    try
                    {
                        MenuToggleButton.Visibility = Visibility.Hidden;
                        PopupMenu.Visibility = Visibility.Hidden;
                        Footer.Visibility = Visibility.Hidden;
                        TitleLabel.Text = "";
                        _showWellcomePage();
                    }
                    catch (Exception ex)
                    {
                        _log.Error(ex);
                    }
                }
                else
                {
                    _log.Info("Checking token on startup...");
                    _firstLoadEvent = false;
                    _showDialog(DialogType.LOADING, LanguageUtil.GetInstance().GetValue(LanguageKey.DIALOG_CONNECTING_TOKEN));
                    // The token check and the silent update check run on separate threads so the
                    // Loaded handler returns at once.
                    Thread process = new Thread(_checkToken);
                    process.Start();
                    Thread updateProcess = new Thread(_checkForUpdateInSilient);
                    updateProcess.Start();
                }
            }
        }
        public void CheckToken()
        {
            // Setting Topmost true and then false brings the window to the front without pinning
            // it above other windows.
            Topmost = true;
            WindowState = WindowState.Normal;
            Topmost = false;
            _showDialog(DialogType.LOADING, LanguageUtil.GetInstance().GetValue(LanguageKey.DIALOG_CONNECTING_TOKEN));
            Thread process = new Thread(_checkToken);
            process.Start();
        }

        public void CheckToken(bool sendInstallInfo)
        {
            // Read by _startUpAfterConnectedJobs only after a successful unlocked connection, then
            // reset there, so each call sends install info at most once.
            _sendInstallInfo = sendInstallInfo;
            Topmost = true;
            WindowState = WindowState.Normal;
            Topmost = false;
            _showDialog(DialogType.LOADING, LanguageUtil.GetInstance().GetValue(LanguageKey.DIALOG_CONNECTING_TOKEN));
            Thread process = new Thread(_checkToken);
            process.Start();
        }
      
        private void _checkToken()
        {
            _log.Info("Checking tokens...");
            try
            {
                // Waits 3 seconds before querying the token; the empty catch ignores an
                // interrupted sleep so the check still runs.
                Thread.Sleep(3000);
            }
            catch (Exception)
            {
            }
            TokenConnector tokenConnector = TokenConnector.GetInstance();
            _log.Info(tokenConnector);
            _closeDialog(_dialog);
            // Connected means a TokenConnector instance exists and it returns token info. A locked
            // token gets the no-token pane with the locked message instead of the certificate
            // pane.
            if (tokenConnector != null && tokenConnector.GetTokenInfo() != null)
            {
                _log.Info("Token connected successful");
                if (TokenConnector.IsLocked())
                {
                    string noTokenStr = LanguageUtil.GetInstance().GetValue(LanguageKey.USB_TOKEN_LOCKED);
                    _showNoTokenPane(noTokenStr);
                }
                else
                {
                    _showCertPane();
                    trayIcon.BalloonTipText = LanguageUtil.GetInstance().GetValue(LanguageKey.TRAY_ICON_STATUS_TOKEN_CONNECTED);
                    trayIcon.ShowBalloonTip(200);
                    _startUpAfterConnectedJobs();
                    _createJumpList();
                }
            } 
            else
            {
                string noTokenStr = LanguageUtil.GetInstance().GetValue(LanguageKey.DIALOG_TOKEN_NOT_FOUND);
                _showNoTokenPane(noTokenStr);
            }
        }

        private void _startUpAfterConnectedJobs()
        {
            // Runs synchronously on the calling thread before the background jobs below are
            // started.
            CspUtil.CheckForCAChain();
            
            Thread renewCheck = new Thread(_checkRenewStatus);
            renewCheck.Start();
            Thread getNotification = new Thread(_getServerNotifications);
            getNotification.Start();
            if (_sendInstallInfo == true)
            {
                Thread installCheck = new Thread(_sendInstallInfor);
                installCheck.Start();
                _sendInstallInfo = false;
            }              
        }

        private void _checkForUpdateInSilient()
        {
            // Waits 30 seconds before contacting the update server.
            Thread.Sleep(30000);
            _log.Info("Check for update in silient...");
            // Concatenating with "" turns a null setting into an empty string.
            string uri = Properties.Settings.Default["UPDATER_URI"] + "";
            string version = SystemUtil.GetAppRegKey("Version");
            ProductUpdater.UpdateResponse updateResp = ProductUpdater.CheckForNewVersion(uri, version);
            // Closes the current dialog whatever the update response is.
            _closeDialog(_dialog);
            // Only a non-null response with the SUCCESSFULL code opens the new-version dialog. Any
            // other result ends the check without notice.
            if (updateResp != null && ProductUpdater.Code.SUCCESSFULL == updateResp.code)
            {
                // This method normally runs on its own thread, where CheckAccess is false. The
                // dialog is then queued onto the UI thread through BeginInvoke, since
                // DialogHost.Show needs the dispatcher thread.
                if (Dispatcher.CheckAccess())
                {
                    try
                    {
                        // "RootDialog" must match the identifier of a DialogHost in the window's
                        // XAML.
                        DialogHost.Show(new NewVersionAvailable(updateResp), "RootDialog");
                    }
                    catch (Exception ex)
                    {
                        _log.Error(ex);
                    }
                }
                else
                {
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        try
                        {
                            DialogHost.Show(new NewVersionAvailable(updateResp), "RootDialog");
                        }
                        catch (Exception ex)
                        {
                            _log.Error(ex);
                        }
                    }));
                }
            }
        }
        
    }
}
