/*
 * Asks for the user PIN and, once the token accepts it, runs the command given to the constructor
 * with the PIN as its parameter. CheckUserPin replaces the current dialog with a loading dialog
 * and starts _verifyPin on a worker thread. The worker closes that dialog and then shows a
 * locked-token or wrong-PIN message, or runs the command.
 */
using Language;
using MaterialDesignThemes.Wpf;
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TokenManager.Pkcs11Service;

namespace PriroBex.Models
{
    /// <summary>
    /// Interaction logic for UserPinRequire.xaml
    /// </summary>
    public partial class UserPinRequire : UserControl
    {
        private ICommand _command;
        private LoadingDialog loading;

        public UserPinRequire(ICommand command)
        {
            InitializeComponent();
            // The same command is exposed to the view through the model and kept here for the
            // worker thread.
            this.DataContext = new UserPinRequireModel() { Command = command };
            _command = command;
        }

        private void CheckUserPin(object sender, RoutedEventArgs e)
        {
            if (this.Dispatcher.CheckAccess())
            {
                // In both branches the dialog swap is queued on the dispatcher, and the worker
                // starts from inside that callback.
                loading = new LoadingDialog(LanguageUtil.GetInstance().GetValue(LanguageKey.VERIFYING));
                this.Dispatcher.BeginInvoke(
                    new Action(() => {
                        DialogHost.CloseDialogCommand.Execute(null, this);
                        DialogHost.Show(loading);
                        new Thread(_verifyPin).Start();
                    }), null);
            }
            else
            {
                loading = new LoadingDialog(LanguageUtil.GetInstance().GetValue(LanguageKey.VERIFYING));
                this.Dispatcher.BeginInvoke(
                    new Action(() => {
                        DialogHost.CloseDialogCommand.Execute(null, this);
                        DialogHost.Show(loading);
                        new Thread(_verifyPin).Start();
                    }), null);
            }
        }

        private void _verifyPin()
        {
            // The close of the loading dialog is queued before the PIN check runs, so it may close
            // while the check is still under way.
            this.Dispatcher.BeginInvoke(
                    new Action(() => {
                        DialogHost.CloseDialogCommand.Execute(null, loading);
                    }), null);
            string pin = UserPin.Password;
            int resultPinError = Pkcs11Util.CheckUserPin(pin);
            // -3 means a locked token, -2 a wrong PIN and 0 success; any other code shows no
            // dialog.
            switch (resultPinError)
            {
                case -3:
                    //token is locked
                    this.Dispatcher.BeginInvoke(
                    new Action(() => {
                        DialogHost.Show(new MessageDialog(Models.MessageDialog.ERROR_MESSAGE, LanguageUtil.GetInstance().GetValue(LanguageKey.TOKEN_LOCKED)), "RootDialog");
                    }), null);
                    break;
                case -2:
                    this.Dispatcher.BeginInvoke(
                    new Action(() => {
                        DialogHost.Show(new MessageDialog(Models.MessageDialog.ERROR_MESSAGE, LanguageUtil.GetInstance().GetValue(LanguageKey.INVALID_USER_PIN)), "RootDialog");
                    }), null);
                    break;
                case 0:
                    // The command runs on this worker thread, not on the dispatcher, and receives
                    // the PIN as its parameter.
                    this._command.Execute(UserPin.Password);
                    break;
            }
        }
    }
}
