/*
 * A control whose handler takes a confirmation code from a password box and sends it to a remote
 * service. The service's reply drives a local token PIN unlock, which outputs a default PIN that
 * is shown to the user. Every outcome is reported the same way: through Dispatcher.BeginInvoke,
 * the open dialog is closed and a message dialog is shown in the "RootDialog" host. A failure at
 * any stage logs, shows an error dialog and ends the flow.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Language;
using TokenManager.Pkcs11Service;
using TokenManager.EntityService;

namespace PriroBex.Models
{
    // ReSharper disable once RedundantExtendsListEntry
    public partial class UnlockPINConfirm : UserControl
    {
        /// <summary>
        /// Shared by all instances, it records each failure before the user sees an error dialog.
        /// </summary>
        private static readonly log4net.ILog _log = log4net.LogManager.GetLogger(typeof(UnlockPINConfirm));

        public UnlockPINConfirm()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Runs the steps in a fixed order: check the code, query the token hardware, call the
        /// service, unlock locally, then report. Each early return happens after exactly one dialog
        /// is queued.
        /// </summary>
        private void SendUnlockCode(object sender, RoutedEventArgs e)
        {
            try
            {
                string code = UserPin.Password;
                
                // An empty or null code stops the flow before any token or network call.
                if (string.IsNullOrEmpty(code))
                {
                    // The current dialog is closed first, so the message dialog takes its place in
                    // the same host.
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        MaterialDesignThemes.Wpf.DialogHost.CloseDialogCommand.Execute(null, this);
                        MaterialDesignThemes.Wpf.DialogHost.Show(new MessageDialog(MessageDialog.ERROR_MESSAGE, "Nhập mã xác nhận để tiếp tục"), "RootDialog");
                    }));
                    return;
                }

                try
                {
                    // A failure here is only logged, and the flow still continues to the service
                    // call.
                    TokenConnector.GetInstance().GetHardwareInfo();
                }
                catch (Exception ex) {
                    _log.Error("SendUnlockCode - Get token info error: "+ ex.Message);
                }

                string response = NorvovanCAClientWS.GetInstance(App.IsDevMode).UnlockPin(code);
                // The null check short-circuits before ToUpper. Uppercasing makes the prefix test
                // case-insensitive, so both "err..." and "ERR..." count as failures.
                if (response == null || response.ToUpper().StartsWith("ERR"))
                {
                    _log.Error("Get SO PIN error: " + response);
                    // The service's error reply is used as the lookup key for the localized text,
                    // and the raw reply is also shown as detail.
                    string msg = LanguageUtil.GetInstance().GetValue(response);

                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        MaterialDesignThemes.Wpf.DialogHost.CloseDialogCommand.Execute(null, this);
                        MaterialDesignThemes.Wpf.DialogHost.Show(new MessageDialog(MessageDialog.ERROR_MESSAGE, msg, response ?? ""), "RootDialog");
                    }));

                    return;
                }

                string defaultPIN = "";

                try
                {
                    // The service reply is the input to the local unlock, and defaultPIN receives
                    // the value reported on success.
                    Pkcs11Util.UnlockPin(response, out defaultPIN);
                }
                catch (Exception ex)
                {
					_log.Error("Unlock pin error: " + ex.Message);
                    // A local unlock failure gets its own fixed message key, which keeps it apart
                    // from service-side errors.
                    string msg = LanguageUtil.GetInstance().GetValue("UNLOCK_EXCEPTION");

                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        MaterialDesignThemes.Wpf.DialogHost.CloseDialogCommand.Execute(null, this);
                        MaterialDesignThemes.Wpf.DialogHost.Show(new MessageDialog(MessageDialog.ERROR_MESSAGE, msg, response ?? ""), "RootDialog");
                    }));
                    return;
                }

                

                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    MaterialDesignThemes.Wpf.DialogHost.CloseDialogCommand.Execute(null, this);
                    MaterialDesignThemes.Wpf.DialogHost.Show(new MessageDialog(MessageDialog.INFO_MESSAGE, string.Format("Mở khóa Token thành công. Mã PIN đã được đặt lại mặc định {0}. Vui lòng sử dụng chức năng 'Thay đổi mã PIN' để đặt lại", defaultPIN)), "RootDialog");
                }));

            }
            catch (Exception ex)
            {
                // This catches failures that the inner handlers do not cover, such as the service
                // call throwing; the exception message is shown as detail.
                _log.Error(ex);
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    MaterialDesignThemes.Wpf.DialogHost.CloseDialogCommand.Execute(null, this);
                    MaterialDesignThemes.Wpf.DialogHost.Show(new MessageDialog(MessageDialog.ERROR_MESSAGE, LanguageUtil.GetInstance().GetValue("Có lỗi khi mở khóa"), ex.Message), "RootDialog");
                }));
            }
        }
    }
}
