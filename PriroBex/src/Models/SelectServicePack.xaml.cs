/*
 * Collects a validity period, certificate profile and contact details for a certificate renewal,
 * then sends the request to the CA web service on a worker thread. SendRequest checks the two
 * selections, fills the shared _param field and then, on the dispatcher, swaps the current dialog
 * for a loading dialog and starts _sendRequest. _sendRequest adds the token serial to that same
 * _param, calls the service and shows the outcome in the "RootDialog" host. _param must therefore
 * be complete before the thread starts.
 */
using Language;
using log4net;
using MaterialDesignThemes.Wpf;
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using TokenManager.Entitites;
using TokenManager.EntityService;
using TokenManager.Pkcs11Service;
using TokenManager.Util;
using PriroBex.Common;

namespace PriroBex.Models
{
    /// <summary>
    /// Interaction logic for SelectServicePack.xaml
    /// </summary>
    public partial class SelectServicePack : UserControl
    {
        /// <summary>
        /// Logger shared by all instances, used here to record failed renewal responses.
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger(typeof(SelectServicePack));

        private string _certSerial;

        private string _csr;

        private LoadingDialog _loading;

        private string _validityTime;

        private SelectServicePackItem _servicePack;

        /// <summary>
        /// Built by SendRequest on the UI thread and finished by _sendRequest on the worker thread,
        /// which adds the token serial.
        /// </summary>
        private RenewCertParameter _param;

        /// <summary>
        /// Builds the view model from a raw service-pack string and keeps the certificate serial
        /// and CSR for the renewal request.
        /// </summary>
        public SelectServicePack(string servicePacks, string certSerial, string csr)
        {
            InitializeComponent();
            DataContext = new SelectServicePackModel(servicePacks);
            _certSerial = certSerial;
            _csr = csr;
        }

        /// <summary>
        /// Same as the string overload, but the view model is built from an already parsed
        /// response.
        /// </summary>
        public SelectServicePack(ServicePackResponse servicePackResp, string certSerial, string csr)
        {
            InitializeComponent();
            DataContext = new SelectServicePackModel(servicePackResp);
            _certSerial = certSerial;
            _csr = csr;
        }

        private void SendRequest(object sender, RoutedEventArgs e)
        {
            // Created before validation so that the worker thread, started later, closes this same
            // instance.
            _loading = new LoadingDialog(LanguageUtil.GetInstance().GetValue(LanguageKey.SENDING_REQUEST));
            SelectServicePackItem validityItem;
            // A missing validity selection stops the request: the open dialog is closed and an
            // error message replaces it.
            if ((validityItem = TimeValidity.SelectedItem as SelectServicePackItem) == null)
            {
                base.Dispatcher.BeginInvoke(new Action(delegate
                {
                    DialogHost.CloseDialogCommand.Execute(null, this);
                    DialogHost.Show(new MessageDialog(MessageDialog.ERROR_MESSAGE, LanguageUtil.GetInstance().GetValue(LanguageKey.INVALID_VALIDITY_TIME)), "RootDialog");
                }));
                return;
            }
            SelectServicePackItem profileItem;
            // A missing profile selection is handled the same way, with its own error text.
            if ((profileItem = CertProfile.SelectedItem as SelectServicePackItem) == null)
            {
                base.Dispatcher.BeginInvoke(new Action(delegate
                {
                    DialogHost.CloseDialogCommand.Execute(null, this);
                    DialogHost.Show(new MessageDialog(MessageDialog.ERROR_MESSAGE, LanguageUtil.GetInstance().GetValue(LanguageKey.INVALID_CERT_PROFILE)), "RootDialog");
                }));
                return;
            }
            _validityTime = validityItem.Value;
            _servicePack = profileItem;
            // Contact fields are read from the text boxes here, on the UI thread, so the worker
            // never reads controls.
            _param = new RenewCertParameter
            {
                certserial = _certSerial,
                csr = _csr,
                validatytime = _validityTime,
                name = Name.Text,
                phone = Phone.Text,
                email = Email.Text,
                certProfileId = _servicePack.Value,
                certProfileName = _servicePack.DisplayText
            };
            base.Dispatcher.BeginInvoke(new Action(delegate
            {
                DialogHost.CloseDialogCommand.Execute(null, this);
                DialogHost.Show(_loading);
                // The thread starts only after the loading dialog is shown, so the worker's close
                // command has a dialog to close.
                new Thread(_sendRequest).Start();
            }));
        }

        private void _sendRequest()
        {
            TokenHardwareInfo hardwareInfo = TokenConnector.GetInstance().GetHardwareInfo();
            _param.tokenserial = hardwareInfo.SerialNumber;
            string response = NorvovanCAClientWS.GetInstance(App.IsDevMode).RequestRenewCertificate(_param);
            // A null response, or one starting with "ERR" in any letter case, counts as failure.
            // The raw text is shown as the message detail, or an empty string when the response is
            // null.
            if (response == null || response.ToUpper().StartsWith("ERR"))
            {
                _log.Error("Error load service packs: " + response);
                base.Dispatcher.BeginInvoke(new Action(delegate
                {
                    // Passing _loading as the parameter closes the loading dialog before the
                    // result dialog opens.
                    DialogHost.CloseDialogCommand.Execute(null, _loading);
                    DialogHost.Show(new MessageDialog(MessageDialog.ERROR_MESSAGE, LanguageUtil.GetInstance().GetValue(LanguageKey.RENEW_CERT_FAIL), response ?? ""), "RootDialog");
                }));
            }
            else
            {
                base.Dispatcher.BeginInvoke(new Action(delegate
                {
                    DialogHost.CloseDialogCommand.Execute(null, _loading);
                    DialogHost.Show(new MessageDialog(MessageDialog.INFO_MESSAGE, LanguageUtil.GetInstance().GetValue(LanguageKey.RENEW_CERT_SUCCESS)), "RootDialog");
                }));
            }
        }
    }
}
