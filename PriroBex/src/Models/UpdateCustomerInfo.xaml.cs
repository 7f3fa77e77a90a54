/*
 * Lets the user update the phone number and e-mail on record for the token's customer. UpdateInfo
 * checks both fields on the UI thread, stores them in fields, shows a loading dialog and starts
 * _updateInfoHandle on a worker thread. The worker checks the user PIN and reads the token serial
 * and the first certificate serial. It then sends these with the contact details to the CA web
 * service and shows the outcome in the "RootDialog" host. Invalid input in either field ends
 * UpdateInfo with no message.
 */
using Language;
using MaterialDesignThemes.Wpf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using TokenManager.EntityService;
using TokenManager.Pkcs11Service;
using PriroBex.Common;

namespace PriroBex.Models
{
    /// <summary>
    /// Interaction logic for UpdateCustomerInfo.xaml
    /// </summary>
    public partial class UpdateCustomerInfo : UserControl
    {
        private LoadingDialog _loading;
        /// <summary>
        /// Set by UpdateInfo before the worker starts, and read by the worker when it calls the
        /// service.
        /// </summary>
        private string _phone;
        private string _email;
        public UpdateCustomerInfo()
        {
            InitializeComponent();
            DataContext = new UpdateCustomerInfoModel();
        }

        private void UpdateInfo(object sender, RoutedEventArgs e)
        {
            string phone = this.Phone.Text ?? "";
            if (string.IsNullOrWhiteSpace(phone)) {
                return;
            }
            // Digits only, at least one: "0123456789" passes, while a leading "+" or any space
            // fails.
            Regex phoneRegex = new Regex(@"^[0-9]+$");
            if(phoneRegex.IsMatch(this.Phone.Text) == false) {
                return;
            }
            this._phone = this.Phone.Text;
            string email = this.Email.Text ?? "";
            if (string.IsNullOrWhiteSpace(email))
            {
                return;
            }
            // The part before "@" must start and end with a letter or digit, and the e-mail must
            // end in a dot then a top-level part of two or more letters.
            Regex emailRegex = new Regex(@"^[a-zA-Z0-9]([\w\.-]*[a-zA-Z0-9])?@[a-zA-Z0-9][\w\.-]*[a-zA-Z0-9]\.[a-zA-Z][a-zA-Z\.]*[a-zA-Z]$");
            if (emailRegex.IsMatch(this.Email.Text) == false)
            {
                return;
            }
            this._email = this.Email.Text;
            // The loading dialog is made before the worker starts, so the worker always finds it.
            _loading = new LoadingDialog(LanguageUtil.GetInstance().GetValue(LanguageKey.VERIFYING));
            this.Dispatcher.BeginInvoke(
            new Action(() => {
                // A null parameter closes whatever dialog is open before the loading dialog is
                // shown.
                DialogHost.CloseDialogCommand.Execute(null, null);
                DialogHost.Show(_loading, "RootDialog");
            }), null);
            // The thread starts right away, not inside the dispatcher callback queued above.
            new Thread(_updateInfoHandle).Start();
        }
        private void _updateInfoHandle()
        {
            string pin = this.UserPin.Password;
            // Any nonzero result is reported as an invalid PIN, and nothing is sent to the
            // service.
            int resultPinError = Pkcs11Util.CheckUserPin(pin);
            if(resultPinError != 0)
            {
                this.Dispatcher.BeginInvoke(
                new Action(() => {
                    DialogHost.CloseDialogCommand.Execute(null, _loading);
                    DialogHost.Show(new MessageDialog(Models.MessageDialog.ERROR_MESSAGE, LanguageUtil.GetInstance().GetValue(LanguageKey.INVALID_USER_PIN)), "RootDialog");
                }), null);
                return;
            }
            // Changes the loading text once the PIN is accepted.
            _loading.SetText(LanguageUtil.GetInstance().GetValue(LanguageKey.PROCESSING));
            var hardwareToken = TokenManager.Pkcs11Service.TokenConnector.GetInstance().GetHardwareInfo();
            string certInTokenSerial = "";
            try
            {
                // Only the first certificate on the token is used. An empty list, or an exception
                // while reading, leaves the serial as an empty string, and the update is still
                // sent.
                List<X509Certificate2> certList = TokenCertificateUtil.ListAllCertificates();
                if(certList != null &&  certList.Count > 0)
                {
                    certInTokenSerial = certList.ElementAt(0) != null ? certList.ElementAt(0).SerialNumber : "";
                }
            }
            catch (Exception)
            {
            }
            string response = NorvovanCAClientWS.GetInstance(App.IsDevMode).UpdateCustomerInfo(hardwareToken.SerialNumber, certInTokenSerial, this._email, this._phone);
            // A null response shows the generic failure text. A response starting with "ERR" in
            // any letter case is turned into a readable message by the helper, with the raw
            // response as the detail.
            if( response == null )
            {
                this.Dispatcher.BeginInvoke(
                new Action(() => {
                    DialogHost.CloseDialogCommand.Execute(null, _loading);
                    DialogHost.Show(new MessageDialog(Models.MessageDialog.ERROR_MESSAGE, LanguageUtil.GetInstance().GetValue(LanguageKey.UPDATE_CUSTOMER_INFO_FAIL), response ?? ""), "RootDialog");
                }), null);
            }
            else if(response.ToUpper().StartsWith("ERR"))
            {
                string errorMessage = NorvovanCAClientWSUtil.GetServiceErrorMessage(response);
                this.Dispatcher.BeginInvoke(
                new Action(() => {
                    DialogHost.CloseDialogCommand.Execute(null, _loading);
                    DialogHost.Show(new MessageDialog(Models.MessageDialog.ERROR_MESSAGE, errorMessage, response ?? ""), "RootDialog");
                }), null);
            }
            else
            {
                this.Dispatcher.BeginInvoke(
                new Action(() => {
                    DialogHost.CloseDialogCommand.Execute(null, _loading);
                    // On success, the service's response text is shown as the message detail.
                    DialogHost.Show(new MessageDialog(Models.MessageDialog.INFO_MESSAGE, LanguageUtil.GetInstance().GetValue(LanguageKey.UPDATE_CUSTOMER_INFO_SUCCESS), response ?? ""), "RootDialog");
                }), null);
            }
        }
    }
}
