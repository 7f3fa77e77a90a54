/*
 * Handles the main window's reaction to USB token plug and unplug events, picked up through a
 * window message hook, and switches the first menu pane between welcome, no-token and certificate
 * views. It also reports install details, renewal approvals and server notifications through web
 * service calls, checks for app updates on a worker thread, and builds a jump list whose "/reload"
 * task comes back through ProcessCommandLineArgs. Helpers that touch UI elements run directly on
 * the UI thread and otherwise queue the same work with Dispatcher.BeginInvoke. Dialogs go through
 * the "RootDialog" DialogHost, and _dialog tracks the last one created; _plugedTime and plugThread
 * are shared between the plug and unplug handlers.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Shell;
using log4net;
using Language;
using System.Collections.Generic;
using TokenManager.Pkcs11Service;
using TokenManager.Util;
using TokenManager.CspService;
using TokenManager.EntityService;
using Microsoft.Win32;
using System.Diagnostics.Eventing.Reader;
using PriroBex.Common;
using PriroBex.Domain;
using PriroBex.Models;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.X509;
using System.Threading;
using MaterialDesignThemes.Wpf;
using TokenManager.Entities;
using System.Security.Cryptography;
using TokenManager.Entitites;
using System.Collections;
using TokenManager.Updater;
using Newtonsoft.Json;

namespace PriroBex
{
    public partial class MainWindow : System.Windows.Window
    {
        #region Token pluged logic

        /// <summary>
        /// One logger for the whole partial class, keyed by its declaring type (MainWindow).
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        
        /// <summary>
        /// JSON payload built by _sendInstallInfor; Json.NET writes the property names as they
        /// stand, so these lower-case names are the wire keys.
        /// </summary>
        private class Request
        {
            public int productId { set; get; }
            public string version { set; get; }
            public string machineId { set; get; }
            public string clientIp { set; get; }
            public string clientOs { set; get; }
            public string tokenName { set; get; }
            public string tokenSerial { set; get; }
        }
        #region Send Install Info 
        /// <summary>
        /// Collects hardware, OS, machine, network and token details and posts them as JSON to the
        /// SEND_INFO_URI setting. There is no try/catch here, so any failure reaches the caller.
        /// </summary>
        private void _sendInstallInfor()
        {
            var info = TokenConnector.GetInstance().GetHardwareInfo();

            // string.Format with "{0}" turns the version into a string; a null argument gives an
            // empty string rather than null.
            var osStr = string.Format("{0}",
              
                SystemUtil.GetWindowsVersion()
                );

            string machineId = SystemUtil.GetMotherBoardID();

            var request = new Request
			{
				productId = 7,
                version = SystemUtil.GetAppRegKey("Version"),
				machineId = machineId,
                clientIp = SystemUtil.GetLocalIpv4(System.Net.NetworkInformation.NetworkInterfaceType.Ethernet),
                clientOs = osStr,
                tokenName = TokenConnector.GetInstance().GetTokenInfo().Name,
                tokenSerial = info.SerialNumber
            };

            // The setting is read through the indexer and formatted to a string before use as the
            // endpoint.
            ProductUpdater.SendInstallInfo(string.Format("{0}", Properties.Settings.Default["SEND_INFO_URI"]),
                JsonConvert.SerializeObject(request));
        }
        #endregion

        #region Check Renew Cert Status
        /// <summary>
        /// Asks the CA service about each certificate that has a key on the token and stops at the
        /// first one whose renewal is "APPROVED", showing one info dialog for it. Every exception
        /// is logged and swallowed.
        /// </summary>
        private void _checkRenewStatus()
        {
            try
            {
                var info = TokenConnector.GetInstance().GetHardwareInfo();
                _log.Info(string.Format("Start check renew status for all certificates in token '{0}'...",info.SerialNumber));

                List<X509Certificate2> certs = TokenCertificateUtil.ListAllCertwithKeys();
                // Both a null list and an empty list end the check with a warning.
                if(certs == null || certs.Count < 1)
                {
                    _log.Warn("No certificate found.");
                    return;
                }

                foreach (var cert in certs)
                {
                    _log.Info("Checking for: "+cert.SerialNumber);
                    // Sends one request per certificate: the token serial plus the certificate
                    // serial.
                    string resp = NorvovanCAClientWS.GetInstance(App.IsDevMode).CheckRenewRequestStatus(info.SerialNumber, cert.SerialNumber);
                    _log.Info(string.Format("Response={0}",resp));
                    // Exact, case-sensitive match. With the constant on the left, a null response
                    // is simply false, and any other answer is only logged.
                    if ("APPROVED".Equals(resp))
                    {
                        string msgTempl = LanguageUtil.GetInstance().GetValue("RENEW_CERT_MSG_APPROVED");
                        // The literal word "SUBJECT" in the localized template is replaced by the
                        // certificate's DNS name. For example, "Cert for SUBJECT approved" with
                        // DNS name "a.example" becomes "Cert for a.example approved".
                        msgTempl = msgTempl.Replace("SUBJECT",cert.GetNameInfo(X509NameType.DnsName,false));
                        _showDialog(DialogType.INFO_MESSAGE, msgTempl);
                        // Stops after the first approval, so at most one dialog appears even when
                        // several certificates are approved.
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                _log.Error(e);
            }
        }
        #endregion

        #region Server notifications
        /// <summary>
        /// Fetches the token's notifications from the CA and gives the News pane its model; a
        /// failed call or an ERR answer leaves the pane as it is.
        /// </summary>
        private void _getServerNotifications()
        {
            try
            {
                var info = TokenConnector.GetInstance().GetHardwareInfo();
                string resp = NorvovanCAClientWS.GetInstance(App.IsDevMode).GetNotifications(info.SerialNumber);
                // A null answer, or one starting with "ERR" in any letter case, counts as a
                // failure and leaves the News pane untouched.
                if (resp == null || resp.ToUpper().StartsWith("ERR"))
                {
                    _log.Warn("Cannot get notifications: " + resp);
                    return;
                }
                var items = JsonConvert.DeserializeObject<List<ServerNotification>>(resp);
                // Queued to the UI thread because DataContext and the News control belong to it.
                // The cast assumes the third menu item's ContentModel is a News control.
                Dispatcher.BeginInvoke((Action)(() =>
                {
                    ((News)((MainWindowViewModel)DataContext).MenuItems[2].ContentModel).DataContext = new NewsViewModel(items);
                }));
            }
            catch (Exception e)
            {
                _log.Error(e);
            }
        }
        #endregion
        /// <summary>
        /// The window handle exists only once this override runs, so the hook that feeds
        /// WM_DEVICECHANGE to HwndSourceHook is attached here.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            System.Windows.Interop.HwndSource source = PresentationSource.FromVisual(this) as System.Windows.Interop.HwndSource;
            if (source != null)
            {
                source.AddHook(HwndSourceHook);
            }
        }

        /// <summary>
        /// Watches only device-change messages. It returns zero and leaves handled false, so WPF
        /// still processes every message as usual.
        /// </summary>
        private IntPtr HwndSourceHook(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref Boolean handled)
        {
            if (msg == WM_DEVICECHANGE)
            {
                if ((int)wParam == DBT_DEVICEARRIVAL)
                {
                    // The counter is raised before the handler runs. The first arrival makes it 1
                    // and is processed; a second arrival before any removal makes it 2 and is
                    // ignored.
                    _plugedTime++;
                    _deviceAddedHanle();
                }
                else if ((int)wParam == DBT_DEVICEREMOVECOMPLETE)
                {
                    // Each removal goes through here, including removals of devices other than the
                    // token.
                    _deviceRemovedHanle();
                }
            }

            return IntPtr.Zero;
        }
        /// <summary>
        /// Handle for token plugged
        /// </summary>
        private void _deviceAddedHanle()
        {
            // Disable the event for double plugging firing
            if (_plugedTime > 1) return;

            // Reached only for the first arrival since the last removal.
            _log.Info("Token pluged in");

            // Display main window
            Topmost = true;
            // Setting Topmost to true and then back to false brings the window to the front
            // without keeping it pinned there.
            WindowState = System.Windows.WindowState.Normal;
            Topmost = false;

            // Show loading dialog for token connecting
            _showDialog(DialogType.LOADING, LanguageUtil.GetInstance().GetValue(LanguageKey.TOKEN_CONNECTING));

            // Checking token from another thread
            ThreadStart work = new ThreadStart(_checkToken);
            // _checkToken runs off the UI thread so the loading dialog stays responsive. The
            // thread is kept in a field so the unplug handler can abort it.
            plugThread = new Thread(work);
            plugThread.Start();
        }
        /// <summary>
        /// Handle for token unplugged
        /// </summary>
        private void _deviceRemovedHanle()
        {
            // The counter is reset on every removal, so the next arrival is processed again even
            // if the token itself is still present.
            _plugedTime = 0;
            // Other USB devices also send removal messages, so the token reset runs only when the
            // connector reports the token as gone.
            if (TokenConnector.IsTokenUnplugged())
            {
                _log.Info("Token unpluged");
                
                // Close loading dialog
                _closeDialog(null);

                // Reset connector
                TokenConnector.DisconnectToken();

                // Display no-token screen
                MainWindowViewModel mwvm = (MainWindowViewModel)this.DataContext;
                string message = LanguageUtil.GetInstance().GetValue(LanguageKey.TOKEN_NOT_FOUND);
                // Replaces the first pane's content and selects it, so the user sees the no-token
                // message whatever page was open.
                mwvm.MenuItems[0].ContentModel = new NoTokenFoundPane(message, this);
                MenuItemList.SelectedIndex = 0;

                // Kill plugged thread
                try { plugThread.Abort();} catch (Exception) { }

                // The balloon text is set before the tip is shown.
                trayIcon.BalloonTipText = LanguageUtil.GetInstance().GetValue(LanguageKey.TOKEN_UNPLUGGED);
                trayIcon.ShowBalloonTip(200);
            }
        }
        #endregion

        #region Menu event handle

        private void CheckForUpdate_Btn_Click(object sender, RoutedEventArgs e)
        {
            // Button handler that shares the update check with callers of CheckAppUpdate.
            CheckAppUpdate();
        }

        public void CheckAppUpdate()
        {
            // The network call runs on a new thread. The dialog helpers it uses marshal to the UI
            // thread themselves.
            Thread checkThread = new Thread(_checkAppUpdateHandle);
            checkThread.Start();
        }

        private void _checkAppUpdateHandle()
        {
            // Because this runs on the worker thread, _showDialog takes its BeginInvoke branch.
            _showDialog(DialogType.LOADING, LanguageUtil.GetInstance().GetValue(LanguageKey.UPDATER_GETTING_INFO));

            // Call api to retrive app infomation
            string uri = string.Format("{0}", Properties.Settings.Default["UPDATER_URI"]);
            string version = SystemUtil.GetAppRegKey("Version");
            // The installed version from the registry is sent with the request to the UPDATER_URI
            // setting.
            var updateResp = ProductUpdater.CheckForNewVersion(uri, version);

            // Close loading dialog
            _closeDialog(_dialog);
            // Check for update status
            if (updateResp == null)
            {
                // A null response means no update information came back. A warning uses the same
                // error-style dialog as an error.
                _showDialog(DialogType.WARNING_MESSAGE,
                        "Không thể kiểm tra cập nhật");
                return;
            }

            // SUCCESSFULL opens the new-version dialog; SUCCESSFULL_BUT_NOT_GOOD shows a fixed
            // info message; any other code ends silently.
            switch (updateResp.code)
            {
                case ProductUpdater.Code.SUCCESSFULL:
                    // Display new version notification
                    if (Dispatcher.CheckAccess())
                    {
                        try
                        {
                            // Any exception from Show is swallowed, so a failed display leaves
                            // neither a dialog nor a log entry.
                            MaterialDesignThemes.Wpf.DialogHost.Show(new NewVersionAvailable(updateResp),
                                                                 "RootDialog");
                        }
                        catch (Exception) { }
                    }
                    else
                    {
                        // Queued after the close that _closeDialog has already posted, so at equal
                        // priority the loading dialog is closed before this Show runs.
                        Dispatcher.BeginInvoke((Action)(() =>
                        {
                            try
                            {
                                MaterialDesignThemes.Wpf.DialogHost.Show(new NewVersionAvailable(updateResp),
                                                                     "RootDialog");
                            }
                            catch (Exception) { }
                        }));
                    }
                    break;
                case ProductUpdater.Code.SUCCESSFULL_BUT_NOT_GOOD:
                    _showDialog(DialogType.INFO_MESSAGE,
                        "Qúy khách đang sử dụng phiên bản mới nhất!");
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Unchecking MenuToggleButton closes the menu after a click. The walk up the visual tree
        /// from the element holding mouse capture returns early when any ancestor is a ScrollBar,
        /// so dragging a scrollbar does not close the menu.
        /// </summary>
        private void UIElement_OnPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            for (DependencyObject dep = Mouse.Captured as DependencyObject; dep != null; dep = VisualTreeHelper.GetParent(dep))
            {
                if (dep is ScrollBar) return;
            }

            MenuToggleButton.IsChecked = false;
        }
        private void About_Btn_Click(object sender, RoutedEventArgs e)
        {
            ShowAbout();
        }

        /// <summary>
        /// Opens the About dialog on the root host; any failure is swallowed.
        /// </summary>
        public void ShowAbout()
        {
            // Show about dialog
            About aboutDialog = new About();
            try
            {
                MaterialDesignThemes.Wpf.DialogHost.Show(aboutDialog, "RootDialog");
            }
            catch (Exception) { }
        }

        private void Token_Info_Btn_Click(object sender, RoutedEventArgs e)
        {
            ShowTokenInfo();
        }

        /// <summary>
        /// If building or showing TokenInfo throws, a localized not-found error dialog is tried
        /// instead, and a failure there is swallowed too.
        /// </summary>
        public void ShowTokenInfo()
        {
            
            try
            {
                MaterialDesignThemes.Wpf.DialogHost.Show(new TokenInfo(), "RootDialog");
            }
            catch (Exception)
            {
                try
                {
                    _showDialog(DialogType.ERROR_MESSAGE, LanguageUtil.GetInstance().GetValue(LanguageKey.NOT_FOUND_DATA));
                }
                catch (Exception)
                {

                }
            }
        }

        #endregion

        #region Helpers

        private void _showWellcomePage()
        {
            try
            {
                // The same body runs directly on the UI thread or is queued from any other thread;
                // the helpers below follow this pattern.
                if (Dispatcher.CheckAccess())
                {
                    ((MainWindowViewModel)DataContext).MenuItems[0].ContentModel = new WellcomePage(this);
                    MenuItemList.SelectedIndex = 0;
                    // Resets the window title to the fixed application title that the certificate
                    // pane replaces with the token name.
                    Title = "NORVOVAN-CA Token Manager";
                }
                else
                {
                    Dispatcher.BeginInvoke((Action)(() =>
                    {
                        ((MainWindowViewModel)DataContext).MenuItems[0].ContentModel = new WellcomePage(this);
                        MenuItemList.SelectedIndex = 0;
                        Title = "NORVOVAN-CA Token Manager";
                    }));
                }
            }
            catch (Exception) { }

        }
        private void _showNoTokenPane(string mesg)
        {
            try
            {
                if (Dispatcher.CheckAccess())
                {
                    // The token info button is disabled while no token is shown.
                    TokenInfoBtn.IsEnabled = false;
                    MainWindowViewModel mwvm = (MainWindowViewModel)DataContext;
                    mwvm.MenuItems[0].ContentModel = new NoTokenFoundPane(mesg, this);
                    MenuItemList.SelectedIndex = 0;
                    Title = "NORVOVAN-CA Token Manager";
                }
                else
                {
                    Dispatcher.BeginInvoke((Action)(() =>
                    {
                        TokenInfoBtn.IsEnabled = false;
                        MainWindowViewModel mwvm = (MainWindowViewModel)DataContext;
                        mwvm.MenuItems[0].ContentModel = new NoTokenFoundPane(mesg, this);
                        MenuItemList.SelectedIndex = 0;
                        Title = "NORVOVAN-CA Token Manager";
                    }));
                }
            }
            catch (Exception) { }
            
        }

        private void _showCertPane()
        {
            try
            {
                // Token info is read on the calling thread before any marshalling, so from a
                // worker the token query stays off the UI thread. If it throws, the pane is not
                // changed at all.
                Token tokenInfo = TokenConnector.GetInstance().GetTokenInfo();
                if (Dispatcher.CheckAccess())
                {
                    TokenInfoBtn.IsEnabled = true;
                    // The window title becomes the token's name while the certificate pane is
                    // shown.
                    Title = tokenInfo.Name;
                    ((MainWindowViewModel)DataContext).MenuItems[0].ContentModel = new CertificatePane();
                    TitleLabel.Text = "CHỨNG THƯ SỐ";
                    MenuItemList.SelectedIndex = 0;
                }
                else
                {
                    Dispatcher.BeginInvoke((Action)(() =>
                    {
                        TokenInfoBtn.IsEnabled = true;
                        Title = tokenInfo.Name;
                        ((MainWindowViewModel)DataContext).MenuItems[0].ContentModel = new CertificatePane();
                        TitleLabel.Text = "CHỨNG THƯ SỐ";
                        MenuItemList.SelectedIndex = 0;
                    }));
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Closes both the tracked dialog and whatever the focused element's DialogHost has open,
        /// then builds a dialog for the type: WARNING shares the error style and CONFIRM shares the
        /// loading dialog. On the UI thread it is shown at once. Otherwise creation and display are
        /// queued, and the returned _dialog is still the previous one because the queued work has
        /// not run yet.
        /// </summary>
        private UserControl _showDialog(DialogType type, string message)
        {
            try
            {
                if (Dispatcher.CheckAccess())
                {
                    _closeDialog(this._dialog);
                    // A null target makes the routed close command start from the element with
                    // keyboard focus, which catches a dialog that _dialog does not track.
                    _closeDialog(null);
                    switch (type)
                    {
                        case DialogType.INFO_MESSAGE:
                            _dialog = new MessageDialog(MessageDialog.INFO_MESSAGE, message);
                            break;
                        case DialogType.ERROR_MESSAGE:
                        case DialogType.WARNING_MESSAGE:
                            _dialog = new MessageDialog(MessageDialog.ERROR_MESSAGE, message);
                            break;
                        case DialogType.LOADING:
                        case DialogType.CONFIRM_MESSAGE:
                            _dialog = new LoadingDialog(message);
                            break;
                    }
                    _log.Info("Showing dialog...");
                    try
                    {
                        MaterialDesignThemes.Wpf.DialogHost.Show(_dialog, "RootDialog");
                    }
                    catch (Exception)
                    {
                        
                    }
                    
                }
                else
                {
                    _closeDialog(this._dialog);
                    _closeDialog(null);
                    Dispatcher.BeginInvoke((Action)(() =>
                    {
                        switch (type)
                        {
                            case DialogType.INFO_MESSAGE:
                                _dialog = new MessageDialog(MessageDialog.INFO_MESSAGE, message);
                                break;
                            case DialogType.ERROR_MESSAGE:
                            case DialogType.WARNING_MESSAGE:
                                _dialog = new MessageDialog(MessageDialog.ERROR_MESSAGE, message);
                                break;
                            case DialogType.LOADING:
                            case DialogType.CONFIRM_MESSAGE:
                                _dialog = new LoadingDialog(message);
                                break;
                        }
                        _log.Info("Showing dialog...");
                        try
                        {
                            MaterialDesignThemes.Wpf.DialogHost.Show(_dialog, "RootDialog"); 
                        }
                        catch (Exception)
                        {
                           
                        }
                        
                    }));
                    
                }
            }
            catch (Exception e)
            {
                _log.Error(e);
            }
            // Exceptions are logged, and the current _dialog field is returned either way.
            return _dialog;
        }
        /// <summary>
        /// Executes DialogHost's routed close command from the given element, so it reaches the
        /// DialogHost that contains it. Calls off the UI thread are queued.
        /// </summary>
        private void _closeDialog(UserControl dialog)
        {
            try
            {
                _log.Info("Closing dialog...");
                if (Dispatcher.CheckAccess())
                {
                    DialogHost.CloseDialogCommand.Execute(null, dialog);
                    dialog = null;
                }
                else
                {
                   Dispatcher.BeginInvoke((Action)(() =>
                  {
                      DialogHost.CloseDialogCommand.Execute(null, dialog);
                      dialog = null;
                  }));
                }


            }
            catch (Exception e)
            {
                _log.Error(e);
            }
        }
        #endregion

        #region MainWindow Methods

        /// <summary>
        /// Closing is cancelled; the window only leaves the taskbar and minimizes. Its handle and
        /// device hook therefore stay alive, and token events keep arriving.
        /// </summary>
        private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
            ShowInTaskbar = false;
            WindowState = System.Windows.WindowState.Minimized;
        }
        #endregion

        #region Jumplist

        /// <summary>
        /// Registers a jump list with one task that relaunches the entry assembly with "/reload",
        /// which ProcessCommandLineArgs handles.
        /// </summary>
        private void _createJumpList()
        {
            JumpList jl = new JumpList();

            // The list is attached before the task is added; the changes take effect when Apply
            // runs below.
            JumpList.SetJumpList(Application.Current, jl);

            // Create a task.
            JumpTask jumpTask = new JumpTask
            {
                Title = "Reload Token",
                Description = "Reconnect your USB Token.",
                ApplicationPath = Assembly.GetEntryAssembly().Location,
                Arguments = "/reload"
            };

            jl.JumpItems.Add(jumpTask);

            jl.ShowFrequentCategory = true;

            if (Dispatcher.CheckAccess())
            {
                // After modifying the JumpList, call Apply to store 
                // changes persistently to disk.
                jl.Apply();
            }
            else
            {
                Dispatcher.BeginInvoke((Action)(() =>
                {
                    // After modifying the JumpList, call Apply to store 
                    // changes persistently to disk.
                    jl.Apply();
                }));
            }
        }
        #endregion

        #region Process command line arguments
        /// <summary>
        /// Only the second element is read, so "/reload" must follow one leading argument and is
        /// matched in any case. For example, ["app.exe", "/RELOAD"] calls CheckToken. Null, zero or
        /// one argument does nothing, extra arguments are ignored, and the result is always true.
        /// </summary>
        public bool ProcessCommandLineArgs(IList<string> args)
        {
            _log.Info(args);
            // Handle the case where no arguments are passed,
            // i.e., the user simply ran the app.
            switch (null == args ? 0 : args.Count)
            {
                // A null list is counted as zero arguments and handled the same way as an empty
                // one.
                case 0:
                case 1:
                    break;
                default:
                    // The user launched your application with unrecognized 2 or more parameters. It is safe to ignore additional parameters that you don't understand.
                    string param1 = args[1].ToLowerInvariant();


                    // Respond to the arguments passed.
                    switch (param1)
                    {
                        case "/reload":
                            CheckToken();
                            break;
                    }

                    break;
            }
            return true;
        }

        #endregion
    }
}
