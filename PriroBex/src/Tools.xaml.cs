/*
 * Handles token maintenance commands from ToolsViewModel, which calls ExcuteCommand with a command
 * id string. Most ids only open a dialog (change PIN, unlock confirmation, SO PIN unlock, customer
 * info). The unlock PIN request shows a loading dialog, then a worker thread sends the token's
 * hardware serial and the first certificate's serial to a web service. The result is posted back
 * to the UI thread as an info or error message.
 */
using Language;
using log4net;
using MaterialDesignThemes.Wpf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using TokenManager.EntityService;
using TokenManager.Entitites;
using TokenManager.Pkcs11Service;
using PriroBex.Common;
using PriroBex.Domain;
using PriroBex.Models;

namespace PriroBex
{
    /// <summary>
    /// Interaction logic for Tools.xaml
    /// </summary>
    public partial class Tools : UserControl
    {
        /// <summary>
        /// Records failures of the unlock PIN request.
        /// </summary>
        private static readonly ILog _log =
                       LogManager.GetLogger(typeof(Tools));

        /// <summary>
        /// Set by a queued UI action in _sendUnlockPinRequest and closed by the actions the worker
        /// thread queues later.
        /// </summary>
        LoadingDialog _loading;

        public Tools()
        {
            InitializeComponent();
            var toolCommand = new DelegateCommand(ExcuteCommand);

            // The view model's commands call ExcuteCommand with their command id as the parameter.
            this.DataContext = new ToolsViewModel(toolCommand);
        }



        private void ExcuteCommand(object param)
        {
            // A parameter that is not a string becomes null and is ignored by the check below.
            string cmdId = param as string;

            if (String.IsNullOrEmpty(cmdId))
            {
                return;
            }

            switch (cmdId)
            {
                case ToolsViewModel.COMMAND_SEND_REQUEST_UNLOCK_PIN:
                    _sendUnlockPinRequest();
                    break;
                case ToolsViewModel.COMMAND_UNLOCK_PIN:
                    _unlockPIN();
                    break;
                case ToolsViewModel.COMMAND_CHANGE_PIN:
                    DialogHost.Show(new ChangeUserPIN(), "RootDialog");
                    break;
                case ToolsViewModel.COMMAND_REQUEST_EXTENDS_CERT:
                    break;
                case ToolsViewModel.COMMAND_EXTENDS_CERT:
                    break;
                case ToolsViewModel.COMMAND_UPDATE_INFO:
                    _updateCustomerInfo();
                    break;
                case ToolsViewModel.COMMAND_UNLOCK_PIN_SOPIN:
                    _unlockPINWithSO();
                    break;
            }
        }

        private void _sendUnlockPinRequest()
        {
            // The loading dialog is queued, not shown at once, so the worker may start first. Its
            // result actions are also queued with BeginInvoke at the same default priority, so
            // they run after this one and find _loading set.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                // Hide dialog
                DialogHost.CloseDialogCommand.Execute(null, null);

                // Show loading dialog
                _loading = new LoadingDialog(LanguageUtil.GetInstance().GetValue(LanguageKey.SENDING_UNLOCK_PIN_REQUEST));
                DialogHost.Show(_loading, "RootDialog");

            }));

            Thread handle = new Thread(new ThreadStart(_sendUnlockPinHandle));
            handle.Start();
        }

        private void _sendUnlockPinHandle()
        {
            try
            {
                TokenHardwareInfo hwInfo = TokenConnector.GetInstance().GetHardwareInfo();
                // Stays empty if there is no certificate or if listing throws; the empty catch
                // lets the request go out with only the hardware serial.
                string serialNumber = "";
                try
                {
                    List<X509Certificate2> certificateList = TokenCertificateUtil.ListAllCertificates();
                    if (certificateList != null && certificateList.Count > 0)
                    {
                        serialNumber = certificateList.ElementAt(0) != null ? certificateList.ElementAt(0).SerialNumber : "";
                    }
                }
                catch (Exception) { }

                string response = NorvovanCAClientWS.GetInstance(App.IsDevMode).RequestUnlockPIN(hwInfo.SerialNumber, serialNumber);

                // A null reply or one starting with "ERR" in any case is an error. The message key
                // is "UNLOCK_" plus the reply, so "ERR01" looks up "UNLOCK_ERR01" and null gives
                // "UNLOCK_". The raw reply is passed as the third argument, with null shown as an
                // empty string.
                if (response == null || response.ToUpper().StartsWith("ERR"))
                {
                    _log.Error("Error send unlock PIN request: " + response);
                    string message = LanguageUtil.GetInstance().GetValue("UNLOCK_" + response);
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        // Hide dialog
                        DialogHost.CloseDialogCommand.Execute(null, _loading);

                        DialogHost.Show(new MessageDialog(MessageDialog.ERROR_MESSAGE, message, response ?? ""), "RootDialog");
                    }));
                }
                else
                {
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        // Hide dialog
                        DialogHost.CloseDialogCommand.Execute(null, _loading);

                        // On success a fixed message is shown instead of a LanguageUtil value.
                        DialogHost.Show(new MessageDialog(MessageDialog.INFO_MESSAGE, "Gửi mã xác nhận mở khóa thành công. Vui lòng kiểm tra email sau đó chọn chức năng mở khóa"), "RootDialog");
                    }));
                }

            }
            catch (Exception e)
            {
                // Any exception from reading hardware info or calling the service ends here, with
                // a generic FAIL_LOAD_DATA message.
                _log.Error(e);

                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // Hide dialog
                    DialogHost.CloseDialogCommand.Execute(null, _loading);

                    DialogHost.Show(new MessageDialog(MessageDialog.ERROR_MESSAGE, LanguageUtil.GetInstance().GetValue(LanguageKey.FAIL_LOAD_DATA)), "RootDialog");
                }));
            }

        }

        private void _unlockPIN()
        {
            // The dialog is queued on the Dispatcher, so it opens on the UI thread whichever
            // thread runs this.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                // Show unlock pin dialog
                DialogHost.Show(new UnlockPINConfirm(), "RootDialog");
            }));
        }

        private void _unlockPINWithSO()
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                // Show unlock pin dialog
                DialogHost.Show(new SoPinDialog(null), "RootDialog");
            }));
        }

        private void _updateCustomerInfo()
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                DialogHost.Show(new UpdateCustomerInfo(), "RootDialog");
            }));
        }
    }
}
