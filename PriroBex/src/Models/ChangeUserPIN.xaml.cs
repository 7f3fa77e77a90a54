/*
 * Changes the token's user PIN from a dialog. The click handler swaps the open dialog for a
 * loading dialog and starts a worker thread. The worker checks the current PIN against the token,
 * then the new PIN's minimum length, then that the confirmation matches, and only then resets the
 * PIN. Every outcome closes the loading dialog and shows one MessageDialog on the "RootDialog"
 * host, marshalled back through the Dispatcher.
 */
using Language;
using MaterialDesignThemes.Wpf;
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using TokenManager.Pkcs11Service;
using PriroBex.Common;

namespace PriroBex.Models
{
    public partial class ChangeUserPIN : UserControl
    {
        /// <summary>
        /// Created in ChangeUserPin before the worker starts. The worker later changes its text
        /// once validation passes.
        /// </summary>
        LoadingDialog _loading;

        public ChangeUserPIN()
        {
            InitializeComponent();
            this.DataContext = new ChangeUserPinModel();
        }

        private void ChangeUserPin(object sender, RoutedEventArgs e)
        {
            _loading = new LoadingDialog(LanguageUtil.GetInstance().GetValue(LanguageKey.LOADING_CHANGE_PIN));
            Dispatcher.BeginInvoke(
                    new Action(() =>
                    {
                        // The open dialog is closed first to free the host for the loading dialog.
                        // The worker thread starts only after the loading dialog is shown.
                        DialogHost.CloseDialogCommand.Execute(null, null);
                        DialogHost.Show(_loading);
                        new Thread(_changePIN).Start();
                    })
                );
        }

        private void _changePIN()
        {
            //check current PIN
            string currentPassword = CurrentPin.Password;

            // A nonzero result means the token rejected the PIN, and the worker stops here. A
            // wrong current PIN is therefore reported even when the new entries are also invalid.
            int result = Pkcs11Util.CheckUserPin(currentPassword);
            if (result != 0)
            {
                //show error message here
                Dispatcher.BeginInvoke(
                        new Action(() =>
                        {
                            DialogHost.CloseDialogCommand.Execute(null, null);
                            DialogHost.Show(
                                new MessageDialog(MessageDialog.ERROR_MESSAGE, LanguageUtil.GetInstance().GetValue(LanguageKey.WRONG_PIN_MESSAGE)),
                                "RootDialog"
                            );
                        })
                    );
                return;
            }

            //Validate PIN:
            string newPin = NewPin.Password ?? "";
            // A null password reads as empty, so an empty field fails this check. Example: with a
            // minimum of 6, a 4-character PIN shows INPUT_USER_PIN_ERROR with "NUMBER" replaced by
            // "6".
            int minLength = TokenConnector.GetMinUserPINLength(false);
            if (newPin.Length < minLength)
            {
                Dispatcher.BeginInvoke(
                        new Action(() =>
                        {
                            DialogHost.CloseDialogCommand.Execute(null, null);
                            DialogHost.Show(
                                new MessageDialog(MessageDialog.ERROR_MESSAGE, LanguageUtil.GetInstance().GetValue(LanguageKey.INPUT_USER_PIN_ERROR).Replace("NUMBER", "" + minLength)),
                                "RootDialog"
                            );
                        })
                );
                return;
            }
            //Validate confirm PIN
            string confirmNewPin = NewPinConfirm.Password ?? "";
            // The comparison is ordinal and case-sensitive.
            if (!newPin.Equals(confirmNewPin))
            {
                Dispatcher.BeginInvoke(
                        new Action(() =>
                        {
                            DialogHost.CloseDialogCommand.Execute(null, null);
                            DialogHost.Show(
                                new MessageDialog(MessageDialog.ERROR_MESSAGE, LanguageUtil.GetInstance().GetValue(LanguageKey.PIN_AND_CONFIRM_PIN_NOT_MATCH)),
                                "RootDialog"
                            );
                        })
                );
                return;
            }

            // From here the PIN is changed using the already verified current PIN and the new one.
            // A result of 0 selects the success message; any other value selects the error
            // message.
            _loading.SetText(LanguageUtil.GetInstance().GetValue(LanguageKey.CHANGING_PIN));

            //Change PIN proccess
            result = Pkcs11Util.ResetUserPin(currentPassword, newPin);
            string mesgType = MessageDialog.INFO_MESSAGE;
            string mesg = LanguageUtil.GetInstance().GetValue(LanguageKey.CHANGE_PIN_SUCCESS);
            if (result != 0)
            {
                mesgType = MessageDialog.ERROR_MESSAGE;
                mesg = LanguageUtil.GetInstance().GetValue(LanguageKey.CHANGE_PIN_FAIL);
            }
            //show result message here
            Dispatcher.BeginInvoke(
                    new Action(() =>
                    {
                        DialogHost.CloseDialogCommand.Execute(null, null);
                        DialogHost.Show(
                            new MessageDialog(mesgType, mesg),
                            "RootDialog"
                        );
                    })
            );

        }
    }
}
