/*
 * Dialog content that reads whether to keep the old certificate, closes the enclosing Material
 * Design dialog and passes a RenewOption to the command given to the constructor.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PriroBex.Models
{
    public partial class RenewCertOption : UserControl
    {
        private ICommand _command;

        public RenewCertOption( ICommand command)
        {
            InitializeComponent();
            _command = command;
        }

        private void _renewCert(object sender, RoutedEventArgs e)
        {
            RenewOption option = new RenewOption {
                KeepOldCert = KeepOldCert.IsChecked.Value
            };

            // Off the UI thread, closing and executing are queued through the dispatcher in the
            // same order, so the dialog always closes before the command runs.
            if (Dispatcher.CheckAccess())
            {
                MaterialDesignThemes.Wpf.DialogHost.CloseDialogCommand.Execute(null, this);
                _command.Execute(option);
            }
            else
            {
                Dispatcher.BeginInvoke(
                    new Action(() =>
                    {
                        MaterialDesignThemes.Wpf.DialogHost.CloseDialogCommand.Execute(null, this);
                        _command.Execute(option);
                    })
                );
            }
        }

        public class RenewOption {
            public bool KeepOldCert { get; set; }
        }
    }

}
