/*
 * Collects a security-officer PIN from a password box and uses it to unlock the token's user PIN
 * on a background thread. Confirm replaces this dialog with a loading dialog on the UI thread and
 * starts a thread running _unlock. That thread closes the loading dialog and, when the PIN is not
 * empty, calls Pkcs11Util.UnlockPin. After that, every UI change goes back through the Dispatcher,
 * and the result appears as an error or info MessageDialog in the host named RootDialog.
 */
using log4net;
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TokenManager.Pkcs11Service;
using PriroBex.Models;
using Language;

namespace PriroBex.Domain
{
    /// <summary>
    /// Interaction logic for SoPinDialog.xaml
    /// </summary>
    public partial class SoPinDialog : UserControl
    {
        private ICommand _command;
        private LoadingDialog loading;

        public SoPinDialog(ICommand command)
        {
            InitializeComponent();
            // The command reaches the XAML through UserPinRequireModel and is also kept in
            // _command.
            this.DataContext = new UserPinRequireModel { Command = command };
            _command = command;
        }

        /// <summary>
        /// Both branches queue the same work through BeginInvoke, so the unlock thread starts only
        /// after this dialog is closed and the loading dialog is shown.
        /// </summary>
        private void Confirm(object sender, RoutedEventArgs e)
        {
            if (this.Dispatcher.CheckAccess())
            {
                loading = new LoadingDialog("Đang mở khóa token...");
                this.Dispatcher.BeginInvoke((Action)delegate ()
                {
                    MaterialDesignThemes.Wpf.DialogHost.CloseDialogCommand.Execute(null, this);
                    MaterialDesignThemes.Wpf.DialogHost.Show(loading);
                    new Thread(new ThreadStart(_unlock)).Start();
                });
            }
            else
            {
                loading = new LoadingDialog("Đang mở khóa token...");
                this.Dispatcher.BeginInvoke((Action)delegate ()
                {
                    MaterialDesignThemes.Wpf.DialogHost.CloseDialogCommand.Execute(null, this);
                    MaterialDesignThemes.Wpf.DialogHost.Show(loading);
                    new Thread(new ThreadStart(_unlock)).Start();
                });
            }
        }

        private void _unlock()
        {
            this.Dispatcher.BeginInvoke((Action)delegate ()
            {
                MaterialDesignThemes.Wpf.DialogHost.CloseDialogCommand.Execute(null, loading);
            });

            // An empty password skips the unlock, so no dialog is left open once the loading
            // dialog closes.
            if (!String.IsNullOrEmpty(SOPin.Password))
            {
                _unlockHandle(SOPin.Password);
            }

        }

        private void _unlockHandle(String soPin)
        {
            String defaultPIN = "";
            try
            {
                // Any exception from UnlockPin is reported with the localized UNLOCK_EXCEPTION
                // text and ends the method here. On success, defaultPIN holds the reset PIN that
                // the info message shows.
                Pkcs11Util.UnlockPin(soPin, out defaultPIN);
            }
            catch (Exception)
            {

                String message = LanguageUtil.GetInstance().GetValue("UNLOCK_EXCEPTION");
                this.Dispatcher.BeginInvoke((Action)delegate ()
                {
                    MaterialDesignThemes.Wpf.DialogHost.CloseDialogCommand.Execute(null, this);
                    MaterialDesignThemes.Wpf.DialogHost.Show(new MessageDialog(MessageDialog.ERROR_MESSAGE, message, ""), "RootDialog");
                });
                return;
            }
            this.Dispatcher.BeginInvoke((Action)delegate ()
            {
                MaterialDesignThemes.Wpf.DialogHost.CloseDialogCommand.Execute(null, this);
                MaterialDesignThemes.Wpf.DialogHost.Show(new MessageDialog(MessageDialog.INFO_MESSAGE, $"Mở khóa Token thành công. Mã PIN đã được đặt lại mặc định {defaultPIN}. Vui lòng sử dụng chức năng 'Thay đổi mã PIN' để đặt lại"), "RootDialog");
            });
        }
    }
}
