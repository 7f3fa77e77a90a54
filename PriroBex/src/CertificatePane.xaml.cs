/*
 * A WPF pane for certificates on a token. It can open a certificate, show its serial number, run
 * an OCSP check, show expiry details from the CA service, and renew a certificate in two ways.
 * Each button handler reads the certificate from the button's Tag and usually opens a dialog in
 * the "RootDialog" DialogHost. The PIN, renewal and more-info actions then start a plain Thread
 * that calls the token utilities and the CA service client, and sends each dialog change back to
 * the UI through the Dispatcher. The fields _selectedCert, _userPin, _renewOption and _loading
 * carry state from the handlers to those threads. Each new click overwrites them, with no locking.
 */
using System;
using System.Linq;
using MaterialDesignThemes.Wpf;
using TokenManager.Util.CertUtil;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Threading;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using TokenManager.Entitites;
using TokenManager.EntityService;
using TokenManager.Pkcs11Service;
using TokenManager.Util;
using log4net;
using Language;
using Newtonsoft.Json;
using PriroBex.Common;
using PriroBex.Models;

namespace PriroBex
{
    /// <summary>
    /// Interaction logic for CertificatePane.xaml
    /// </summary>
    public partial class CertificatePane : UserControl
    {
        /// <summary>
        /// One logger shared by all instances of the pane.
        /// </summary>
        private static ILog _log = LogManager.GetLogger(typeof(CertificatePane));
        /// <summary>
        /// Set from the clicked button's Tag by the renew, check-and-download and more-info
        /// handlers, then read by their worker threads.
        /// </summary>
        private CertificateModel _selectedCert;
        /// <summary>
        /// The loading dialog that is showing. RequestRenewCertHandle and _createDialog set it, and
        /// the workers pass it as the parameter to CloseDialogCommand when they swap in the next
        /// dialog.
        /// </summary>
        private LoadingDialog _loading;
        /// <summary>
        /// The PIN typed into UserPinRequire. It is stored before a worker thread starts and read
        /// by that thread for every token call.
        /// </summary>
        private string _userPin;
        /// <summary>
        /// Set by _renewCertWithOption and read by _checkAndDownloadCertChild to decide whether the
        /// old certificate and keys are removed.
        /// </summary>
        private RenewCertOption.RenewOption _renewOption;
        public CertificatePane()
        {
            InitializeComponent();
            this.DataContext = new CertificateViewModel();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Here the Tag is expected to hold an X509Certificate2. The cast throws if it holds
            // anything else, and this handler has no try/catch.
            CertificateUtil.ViewCert((X509Certificate2)((Button)sender).Tag);
        }

        /// <summary>
        /// Shows the tagged certificate's serial number in a SerialDialog. A null Tag returns
        /// without showing anything, and a failure in the dialog is only logged.
        /// </summary>
        private async void Button_Click_1Async(object sender, RoutedEventArgs e)
        {
            X509Certificate2 cert = (X509Certificate2)((Button)sender).Tag;
            if (cert == null)
            {
                return;
            }
            try
            {
                // The nested initializer sets Text on the SerialDialog's existing Serial control;
                // it does not assign a new control to Serial.
                await DialogHost.Show(new SerialDialog { Serial = { Text = cert.SerialNumber } }, "RootDialog");
            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }
        }

        /// <summary>
        /// Starts an OCSP check for the tagged certificate and then shows a loading dialog. A null
        /// Tag does nothing.
        /// </summary>
        private async void _checkOcsp(object sender, RoutedEventArgs e)
        {
            X509Certificate2 cert = (X509Certificate2)((Button)sender).Tag;
            if (cert == null)
            {
                return;
            }
            try
            {
                LoadingDialog _load = new LoadingDialog(LanguageUtil.GetInstance().GetValue(LanguageKey.LANG_OCSP_CHECKING));
                // The check is started before the loading dialog is shown, and this pane is passed
                // to it. The awaited Show below returns only when that dialog closes, and any
                // exception from it is ignored.
                OcspChecker.Check(cert, this);
                try
                {
                    await DialogHost.Show(_load, "RootDialog");
                }
                catch (Exception)
                {

                }
            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }
        }
        /// <summary>
        /// Public entry point that closes whatever dialog is open and shows a MessageDialog with
        /// the given type, message and code. It may be called from any thread. Off the UI thread it
        /// queues the work with BeginInvoke and returns without waiting.
        /// </summary>
        public async void ShowDialog(string type, string message, string code)
        {
            try
            {
                if (this.Dispatcher.CheckAccess())
                {
                    // The open dialog is closed first because DialogHost.Show throws when the host
                    // already has a dialog open.
                    DialogHost.CloseDialogCommand.Execute(null, null);
                    MessageDialog _load = new MessageDialog(type, message, code);
                    try
                    {
                        await DialogHost.Show(_load, "RootDialog");
                    }
                    catch (Exception)
                    {
                        
                    }
                }
                else
                {
                    this.Dispatcher.BeginInvoke(new Action(() => {
                        DialogHost.CloseDialogCommand.Execute(null, null);
                        MessageDialog _load = new MessageDialog(type, message, code);
                        try
                        {
                            // Inside the queued lambda the task from Show is not awaited. The
                            // empty catch therefore only covers exceptions thrown before Show
                            // returns its task.
                            DialogHost.Show(_load, "RootDialog");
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
        }
        /// <summary>
        /// On this button the Tag is a CertificateModel, not an X509Certificate2. The PIN dialog's
        /// command later calls RequestRenewCertHandle with the typed PIN.
        /// </summary>
        private void RequestRenewCert_Click(object sender, RoutedEventArgs e)
        {
            _selectedCert = (CertificateModel)((Button)sender).Tag;
            try
            {
                // No dialog identifier is passed here, unlike the calls below that target
                // "RootDialog".
                DialogHost.Show(new UserPinRequire(new DelegateCommand(RequestRenewCertHandle)));
            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }
        }

        private void CheckAnDownloadCert_Click(object sender, RoutedEventArgs e)
        {
            _selectedCert = (CertificateModel)((Button)sender).Tag;
            try
            {
                DialogHost.Show(new UserPinRequire(new DelegateCommand(_checkAndDownloadCertHandle)));
            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }
        }

        /// <summary>
        /// Runs as the PIN dialog's command, with the PIN as param. It replaces the PIN dialog with
        /// a loading dialog and then hands the rest of the renewal request to a worker thread.
        /// </summary>
        private void RequestRenewCertHandle(object param)
        {
            if (this.Dispatcher.CheckAccess())
            {
                // UI thread
                try
                {
                    DialogHost.CloseDialogCommand.Execute(null, null);
                    _loading = new LoadingDialog(LanguageUtil.GetInstance().GetValue(LanguageKey.RENEW_CSR_LOADING));
                    DialogHost.Show(_loading, "RootDialog");
                }
                catch (Exception)
                {

                }
                
            }
            else
            {
                this.Dispatcher.BeginInvoke(new Action(() => {
                    try
                    {
                        DialogHost.CloseDialogCommand.Execute(null, null);
                        _loading = new LoadingDialog(LanguageUtil.GetInstance().GetValue(LanguageKey.RENEW_CSR_LOADING));
                        DialogHost.Show(_loading, "RootDialog");

                    }
                    catch (Exception)
                    {

                    }
                }));
            }

            // The PIN is stored before the thread starts because _requestRenewCertChild reads it
            // from the field. The cast throws if param is not a string.
            _userPin = (string)param;
            // A new Thread is a foreground thread by default, so it keeps the process alive until
            // the request finishes.
            Thread t = new Thread(_requestRenewCertChild);
            t.Start();
        }

        /// <summary>
        /// Builds a PKCS#10 request from the selected certificate, sends it with the token and
        /// certificate serials to the CA service, and opens SelectServicePack with the parsed
        /// reply. Every failure closes the loading dialog and shows an error.
        /// </summary>
        private void _requestRenewCertChild()
        {
            try
            {
                TokenHardwareInfo _hardwareInfo = TokenConnector.GetInstance().GetHardwareInfo();
                // The model's Subject is wrapped as a common name. For example, a Subject of
                // "Example" becomes "CN=Example".
                String _subject = String.Format("CN={0}", _selectedCert.Subject);
                string _algorithmName = "SHA1";
                // GeneratePkcs10 receives the PIN, the subject, the hash algorithm name and the
                // DER bytes of the current certificate.
                byte[] _pkcs10Array = Pkcs11Util.GeneratePkcs10(_userPin, _subject, _algorithmName, _selectedCert.Content.RawData);
                string _pkcs10WellformBase64 = Pkcs11Util.GetPkcs10WellformBase64(_pkcs10Array);
                // The reply is null, an error code beginning with "ERR", or JSON for
                // ServicePackResponse. Each case is handled below in that order.
                string _resStr = NorvovanCAClientWS.GetInstance(App.IsDevMode).GetValidityTimeByTM(_hardwareInfo.SerialNumber, _selectedCert.SerialNumber, _pkcs10WellformBase64);
                if (_resStr == null)
                {
                    _closeDialog(_loading);
                    string message = LanguageUtil.GetInstance().GetValue(LanguageKey.RENEW_CSR_LOADING_ERROR);
                    // _resStr is null in this branch, so the code shown in the dialog is the empty
                    // string.
                    _showDialog(DialogType.ERROR_MESSAGE, message, _resStr ?? "");
                    return;
                }
                // ToUpper makes the prefix test ignore case, so "errX" is treated as an error code
                // just like "ERRX".
                if (_resStr.ToUpper().StartsWith("ERR"))
                {
                    string message = NorvovanCAClientWSUtil.GetServiceErrorMessage(_resStr);
                    _log.Error("Error load service packs: " + _resStr);
                    _closeDialog(_loading);
                    _showDialog(DialogType.ERROR_MESSAGE, message, _resStr ?? "");
                    return;
                }
                // If the reply is not valid JSON, the catch below closes the loading dialog and
                // shows the generic error with the raw reply as the code.
                ServicePackResponse _servicePackResp = null;
                try
                {
                    _servicePackResp = JsonConvert.DeserializeObject<ServicePackResponse>(_resStr);
                }
                catch (Exception)
                {
                    _closeDialog(_loading);
                    string message = LanguageUtil.GetInstance().GetValue(LanguageKey.RENEW_CSR_LOADING_ERROR);
                    _showDialog(DialogType.ERROR_MESSAGE, message, _resStr ?? "");
                    return;
                }
                if (this.Dispatcher.CheckAccess())
                {
                    // UI thread
                    try
                    {
                        // Closes the loading dialog by passing _loading as the close parameter, so
                        // the service-pack dialog can open.
                        DialogHost.CloseDialogCommand.Execute(null, _loading);

                        // SelectServicePack gets the parsed packs, the certificate serial and the
                        // same base64 CSR, so the next step reuses this request.
                        DialogHost.Show(new SelectServicePack(_servicePackResp, _selectedCert.SerialNumber, _pkcs10WellformBase64), "RootDialog");


                    }
                    catch (Exception)
                    {

                    }
                }
                else
                {
                    this.Dispatcher.BeginInvoke(new Action(() => {
                        try
                        {
                            DialogHost.CloseDialogCommand.Execute(null, _loading);

                            DialogHost.Show(new SelectServicePack(_servicePackResp, _selectedCert.SerialNumber, _pkcs10WellformBase64), "RootDialog");

                        }
                        catch (Exception)
                        {

                        }
                    }));
                }
            }
            catch (Exception e)
            {
                // Any other failure, from the token or from the service call, is logged and shown
                // with the generic renewal error and no code.
                _log.Error(e);
                _closeDialog(_loading);
                string content = LanguageUtil.GetInstance().GetValue(LanguageKey.RENEW_CSR_LOADING_ERROR);
                _showDialog(DialogType.ERROR_MESSAGE, content, null);
            }
        }
        
        /// <summary>
        /// Closes the current dialog and shows the one built by _createDialog. For LOADING and
        /// CONFIRM_MESSAGE this also replaces _loading.
        /// </summary>
        private void _showDialog(DialogType type, string message, string code)
        {
            try
            {
                // Off the UI thread, both the close and the show are queued with BeginInvoke at
                // the same priority. The dispatcher runs them in order, so the close happens
                // first.
                _closeDialog(null);
                if (this.Dispatcher.CheckAccess())
                {
                    // UI thread
                    _log.Info("Showing dialog...");
                    // This UI-thread branch has no inner try, so a failing Show reaches the outer
                    // catch and is logged.
                    DialogHost.Show(_createDialog(type, message, code), "RootDialog");
                }
                else
                {
                    this.Dispatcher.BeginInvoke(new Action(() => {
                        _log.Info("Showing dialog...");
                        try
                        {
                            DialogHost.Show(_createDialog(type, message, code), "RootDialog");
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

        }

        /// <summary>
        /// Maps DialogType to a control. INFO gets the info style, WARNING and ERROR both get the
        /// error style, and LOADING and CONFIRM both create a LoadingDialog stored in _loading. Any
        /// other value returns null.
        /// </summary>
        private UserControl _createDialog(DialogType type, string message, string code)
        {
            UserControl dialog = null;
            switch (type)
            {
                case DialogType.INFO_MESSAGE:
                    dialog = new MessageDialog(MessageDialog.INFO_MESSAGE, message, code);
                    break;
                case DialogType.WARNING_MESSAGE:
                case DialogType.ERROR_MESSAGE:
                    dialog = new MessageDialog(MessageDialog.ERROR_MESSAGE, message, code);
                    break;
                case DialogType.LOADING:
                case DialogType.CONFIRM_MESSAGE:
                    _loading = new LoadingDialog(message);
                    return _loading;
            }
            return dialog;
        }

        /// <summary>
        /// The dialog argument is passed to CloseDialogCommand as its parameter. Callers pass
        /// either _loading or null.
        /// </summary>
        private void _closeDialog(UserControl dialog)
        {
            try
            {
                _log.Info("Closing dialog...");
                if (this.Dispatcher.CheckAccess())
                {
                    // UI thread
                    DialogHost.CloseDialogCommand.Execute(null, dialog);
                    dialog = null;
                }
                else
                {
                    this.Dispatcher.BeginInvoke(new Action(() => {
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

        /// <summary>
        /// Runs as the PIN dialog's command for check-and-download. It shows a loading dialog,
        /// keeps the PIN and starts _checkHasNewCert on a worker thread.
        /// </summary>
        private void _checkAndDownloadCertHandle(object param)
        {
            
            string message = LanguageUtil.GetInstance().GetValue(LanguageKey.ADMIN_CHECK_CERT_NEW);
            // On the UI thread this sets _loading at once, before the worker starts, so the worker
            // can update that dialog and close it.
            _showDialog(DialogType.LOADING, message, null);
            this._userPin = (string)param;
            Thread t = new Thread(this._checkHasNewCert);
            t.Start();
        }

        /// <summary>
        /// Asks the CA service for the renewal status of the selected certificate. "APPROVED" opens
        /// RenewCertOption. A null reply rolls back the import and shows a fixed message. Any other
        /// reply is shown through a language key built from it.
        /// </summary>
        private void _checkHasNewCert()
        {
            try
            {
                _log.Info(String.Format("Checking for new certificate for '{0}'", _selectedCert.SerialNumber));
                TokenHardwareInfo info = TokenConnector.GetInstance().GetHardwareInfo();

                string response = NorvovanCAClientWS.GetInstance(App.IsDevMode).CheckRenewRequestStatus(info.SerialNumber, _selectedCert.SerialNumber);
                _log.Info(String.Format("Response={0}", response));
                if (response == null)
                {
                    // A null reply means the status could not be read, so ImportRollback is called
                    // with the PIN before the error is shown.
                    TokenKeyUtil.ImportRollback(_userPin);
                    this.Dispatcher.BeginInvoke(new Action(() => {
                        DialogHost.CloseDialogCommand.Execute(null, this._loading);
                            DialogHost.Show(new MessageDialog(MessageDialog.ERROR_MESSAGE, "Không kiểm tra được chứng thư mới", response ?? ""), "RootDialog");
                        }));
                    return;
                }
                // This is an exact, case-sensitive match. Any other reply, such as "approved" in
                // lower case, goes to the else branch.
                if ("APPROVED".Equals(response)) {
                    // success
                    this._loading.SetText(LanguageUtil.GetInstance().GetValue(LanguageKey.RENEW_CHOOSE_OPTION));
                    if (this.Dispatcher.CheckAccess())
                    {
                        // UI thread
                        DialogHost.CloseDialogCommand.Execute(null, this._loading);
                        // The option dialog's command calls _renewCertWithOption with the option
                        // the user picks.
                        DialogHost.Show(new RenewCertOption(new DelegateCommand(_renewCertWithOption)), "RootDialog");

                    }
                    else
                    {
                        this.Dispatcher.BeginInvoke(new Action(() => {
                            DialogHost.CloseDialogCommand.Execute(null, this._loading);
                            DialogHost.Show(new RenewCertOption(new DelegateCommand(_renewCertWithOption)), "RootDialog");
                        }));
                    }
                }
                else
                {
                    this.Dispatcher.BeginInvoke(new Action(() => {
                        // The language key is "RENEW_" plus the reply, so a reply of "X" looks up
                        // "RENEW_X". A missing or empty value falls back to the fixed text on the
                        // next lines.
                        string error = LanguageUtil.GetInstance().GetValue("RENEW_" + response);
                        if (string.IsNullOrEmpty(error))
                        {
                            error = "Không kiểm tra được chứng thư mới";
                        }
                        DialogHost.CloseDialogCommand.Execute(null, this._loading);
                        DialogHost.Show(new MessageDialog(MessageDialog.ERROR_MESSAGE, error, response ?? ""), "RootDialog");
                    }));
                }
            }
            catch (Exception e)
            {
                _log.Error(e);
                this.Dispatcher.BeginInvoke(new Action(() => {
                    DialogHost.CloseDialogCommand.Execute(null, this._loading);
                    // Unexpected failures show the exception's own message, with no code.
                    DialogHost.Show(new MessageDialog(MessageDialog.ERROR_MESSAGE, e.Message), "RootDialog");
                }));
            }
        }

        /// <summary>
        /// Runs as the RenewCertOption command. It shows a loading dialog, stores the chosen option
        /// and starts the download worker.
        /// </summary>
        private void _renewCertWithOption(object param)
        {
            
            string message = LanguageUtil.GetInstance().GetValue(LanguageKey.RENEW_CHOOSE_OPTION);
            _showDialog(DialogType.LOADING, message, null);

            // The cast throws if param is not a RenewCertOption.RenewOption.
            this._renewOption = (RenewCertOption.RenewOption)param;
            Thread t = new Thread(this._checkAndDownloadCertChild);
            t.Start();
        }

        /// <summary>
        /// Gets a CSR by reusing a matching key pair on the token or generating a new one, then
        /// fetches the new certificate from the CA service and imports it. Depending on the chosen
        /// option it then removes the old certificate and keys. Each failure before a successful
        /// import calls ImportRollback and shows an error.
        /// </summary>
        private void _checkAndDownloadCertChild()
        {
            try
            {
                _log.Info("Get new certificate from CA");
                TokenHardwareInfo info = TokenConnector.GetInstance().GetHardwareInfo();
                String subject = String.Format("CN={0}", _selectedCert.Subject);
                // The DNS name from the old certificate is the name used to look up an existing
                // key pair and to import the new certificate.
                string dnsName = _selectedCert.Content.GetNameInfo(X509NameType.DnsName, false);
                // 1024 is used only if the old public key's size cannot be read. For example, an
                // old 2048-bit key gives a new key of 2048 bits.
                int keySize = 1024;
                try
                {
                    keySize = _selectedCert.Content.PublicKey.Key.KeySize;
                }
                catch (Exception)
                {

                }
                string pkcs10WellformBase64 = "";
                bool generated = false;
                try
                {
                    byte[] csr;
                    // If the token already holds a matching key pair, its CSR comes back through
                    // csr. Otherwise a new pair is generated, and generated records that for the
                    // cleanup step.
                    bool hasKeyChain = TokenKeyUtil.IsContainCthDTKeypair(_userPin, dnsName, out csr);
                    if (!hasKeyChain)
                    {
                        generated = true;
                        csr = TokenKeyUtil.GenKeypairAndGetPkcs10(_userPin, keySize, subject, _selectedCert.Subject);
                    }
                    pkcs10WellformBase64 = Pkcs11Util.GetPkcs10WellformBase64(csr);
                }
                catch (Exception ex)
                {
                    // Any failure while finding or generating the key, or while encoding the CSR,
                    // rolls back and shows the exception message.
                    TokenKeyUtil.ImportRollback(_userPin);
                    this.Dispatcher.BeginInvoke(new Action(() => {
                        DialogHost.CloseDialogCommand.Execute(null, this._loading);
                        DialogHost.Show(new MessageDialog(MessageDialog.ERROR_MESSAGE, "Sinh khóa không thành công", ex.Message ?? ""), "RootDialog");
                    }));
                    return;
                }
                
                // The reply is null, an error code beginning with "ERR", or the new certificate
                // encoded in base64.
                string response = NorvovanCAClientWS.GetInstance(App.IsDevMode).GetnewCertificate(info.SerialNumber, _selectedCert.SerialNumber, pkcs10WellformBase64);
                _log.Info(response);
                if (response == null)
                {
                    TokenKeyUtil.ImportRollback(_userPin);
                    this.Dispatcher.BeginInvoke(new Action(() => {
                        DialogHost.CloseDialogCommand.Execute(null, this._loading);
                        DialogHost.Show(new MessageDialog(MessageDialog.ERROR_MESSAGE, "Không kiểm tra được chứng thư mới", response ?? ""), "RootDialog");
                    }));
                    return;
                }
                // A reply that starts with "ERR" in any letter case is a service error code. It is
                // turned into a message by NorvovanCAClientWSUtil.
                if (response.ToUpper().StartsWith("ERR"))
                {
                    TokenKeyUtil.ImportRollback(_userPin);
                    _log.Error("Error load service packs: " + response);
                    string message = NorvovanCAClientWSUtil.GetServiceErrorMessage(response);
                    this.Dispatcher.BeginInvoke(new Action(() => {
                        DialogHost.CloseDialogCommand.Execute(null, this._loading);
                        DialogHost.Show(new MessageDialog(MessageDialog.ERROR_MESSAGE, message, response ?? ""), "RootDialog");
                    }));
                    return;
                }
                X509Certificate2 certificate = null;
                try
                {
                    // Bad base64 and bad certificate data both end up in the catch below. It rolls
                    // back and shows the import error with a fixed code.
                    certificate = new X509Certificate2(Convert.FromBase64String(response));
                }
                catch (Exception e)
                {
                    _log.Error(e);
                    TokenKeyUtil.ImportRollback(_userPin);
                    this.Dispatcher.BeginInvoke(new Action(() => {
                        DialogHost.CloseDialogCommand.Execute(null, this._loading);
                        DialogHost.Show(new MessageDialog(MessageDialog.ERROR_MESSAGE, LanguageUtil.GetInstance().GetValue(LanguageKey.RENEW_CERT_IMPORT_ERROR), "RENEW_CERT_ERROR_IMPORT_ERROR"), "RootDialog");
                    }));
                    return;
                }

                // A nonzero result from ImportCertificate counts as failure. It rolls back and
                // shows an error instead of doing the cleanup.
                int _importResult = TokenKeyUtil.ImportCertificate(_userPin, certificate, dnsName);
                if (_importResult != 0)
                {
                    TokenKeyUtil.ImportRollback(_userPin);
                    _closeDialog(_loading);
                    _showDialog(DialogType.ERROR_MESSAGE, "Lỗi cập nhật chứng thư mới", null);
                }
                else
                {
                    try
                    {
                        // Cleanup runs only when the user chose not to keep the old certificate.
                        // The old keys are removed only if a new pair was generated; a pair that
                        // was reused for the CSR stays in place.
                        if (!_renewOption.KeepOldCert)
                        {
                            if (generated)
                            {
                                Pkcs11Util.RemoveOldKeys(_userPin, _selectedCert.Content);
                            }
                            Pkcs11Util.RemoveOldCert(_userPin, _selectedCert.Content);
                        }
                    }
                    catch (Exception ee)
                    {
                        // A cleanup failure is only logged, and the success message is still
                        // shown.
                        _log.Error(ee);
                    }
                    _closeDialog(_loading);

                    _showDialog(DialogType.INFO_MESSAGE, "Chứng thư số đã được cập nhật. Vui lòng rút và cắm lại Token hoặc khởi động lại phần mềm", null);
                }
            }
            catch (Exception ex)
            {
                _log.Error(ex);
                this.Dispatcher.BeginInvoke(new Action(() => {
                    DialogHost.CloseDialogCommand.Execute(null, this._loading);
                    DialogHost.Show(new MessageDialog(MessageDialog.ERROR_MESSAGE, ex.Message), "RootDialog");
                }));
            }

        }
        
        /// <summary>
        /// Stores the clicked certificate, shows a loading dialog and queries its expiry on a
        /// worker thread.
        /// </summary>
        private void _showMoreInfo(object sender, RoutedEventArgs e)
        {
            this._selectedCert = (CertificateModel)((Button)sender).Tag;
            string message = LanguageUtil.GetInstance().GetValue(LanguageKey.INFO_CERT_LOADING);
            _showDialog(DialogType.LOADING, message, null);
            Thread t = new Thread(this._getCertExpireTime);
            t.Start();
        }

        /// <summary>
        /// Asks the CA service for the certificate's expiry. A null or empty reply shows a loading
        /// error. A reply starting with "ERR" is checked case-sensitively and used as its own
        /// language key, with a fallback message. "NOT_OVERTIME" is replaced by the local ValidTo.
        /// Any other reply is shown in CertificateInfo as returned.
        /// </summary>
        private void _getCertExpireTime()
        {
            
            string overTime = NorvovanCAClientWS.GetInstance(App.IsDevMode).GetRealTimeCerts(_selectedCert.SerialNumber);
            if (String.IsNullOrEmpty(overTime))
            {
                string mesg = LanguageUtil.GetInstance().GetValue(LanguageKey.INFO_CERT_LOADING_ERROR);
                if (this.Dispatcher.CheckAccess())
                {
                    // UI thread
                    DialogHost.CloseDialogCommand.Execute(null, _loading);
                    DialogHost.Show(new MessageDialog(MessageDialog.ERROR_MESSAGE, mesg), "RootDialog");
                }
                else
                {
                    this.Dispatcher.BeginInvoke(new Action(() => {
                        //UI thread

                        DialogHost.CloseDialogCommand.Execute(null, _loading);
                        DialogHost.Show(new MessageDialog(MessageDialog.ERROR_MESSAGE, mesg), "RootDialog");
                    }));
                }
                return;
            }
            if (overTime.StartsWith("ERR"))
            {
                // The whole reply is the lookup key. If no text is found, the generic loading
                // error is shown instead.
                string mesg = LanguageUtil.GetInstance().GetValue(overTime);
                if (string.IsNullOrEmpty(mesg))
                {
                    mesg = LanguageUtil.GetInstance().GetValue(LanguageKey.INFO_CERT_LOADING_ERROR);
                }
                if (this.Dispatcher.CheckAccess())
                {
                    // UI thread
                    DialogHost.CloseDialogCommand.Execute(null, _loading);
                    DialogHost.Show(new MessageDialog(MessageDialog.ERROR_MESSAGE, mesg), "RootDialog");
                }
                else
                {
                    this.Dispatcher.BeginInvoke(new Action(() => {
                        //UI thread

                        DialogHost.CloseDialogCommand.Execute(null, _loading);
                        DialogHost.Show(new MessageDialog(MessageDialog.ERROR_MESSAGE, mesg), "RootDialog");
                    }));
                }
                return;
            }
            if ("NOT_OVERTIME".Equals(overTime))
            {
                // Formats ValidTo as year-month-day with a 24-hour time including seconds, so both
                // branches pass CertificateInfo a text of the same shape.
                overTime = _selectedCert.ValidTo.ToString("yyyy-MM-dd HH:mm:ss");
            }
            if (this.Dispatcher.CheckAccess())
            {
                // UI thread
                DialogHost.CloseDialogCommand.Execute(null, _loading);
                // CertificateInfo receives the expiry text and the certificate's ValidTo date.
                DialogHost.Show(new CertificateInfo(overTime, _selectedCert.ValidTo), "RootDialog");
            }
            else
            {
                this.Dispatcher.BeginInvoke(new Action(() => {
                    //UI thread

                    DialogHost.CloseDialogCommand.Execute(null, _loading);
                    DialogHost.Show(new CertificateInfo(overTime, _selectedCert.ValidTo), "RootDialog"); ;
                }));
            }    
        }
    }
}
