/*
 * Dialog that takes a PKCS#11 provider name and a slot number, opens a TokenConnector for them on
 * a background thread and hands it to the caller's command. On the UI thread, Connect replaces
 * this dialog with a loading dialog and copies the text boxes into _provider and _slotIndex before
 * starting the thread, so _connect reads only those fields. _connect then closes the loading
 * dialog through the Dispatcher and runs the command.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MaterialDesignThemes.Wpf;
using TokenManager.Entities;
using TokenManager.Pkcs11Service;
using PriroBex.Models;

namespace PriroBex.Test
{
    // Interaction logic for Pkcs11ModuleInput.xaml
    public partial class Pkcs11ModuleInput : UserControl
    {
        private ICommand _command;
        private LoadingDialog loading;
        /// <summary>
        /// _provider and _slotIndex are written on the UI thread just before each _connect thread
        /// starts, and that thread reads them.
        /// </summary>
        private String _provider;
        private int _slotIndex;

        public Pkcs11ModuleInput(ICommand command)
        {
            InitializeComponent();
            _command = command;
        }

        private void Connect(object sender, RoutedEventArgs e)
        {
            if (this.Dispatcher.CheckAccess())
            {
                loading = new LoadingDialog("Connecting Pkcs#11 module...");
                this.Dispatcher.BeginInvoke((Action)delegate ()
                {
                    DialogHost.CloseDialogCommand.Execute(null, this);
                    DialogHost.Show(loading);
                    _provider = Pkcs11Module.Text;
                    // Slot must hold a whole number. Anything else becomes -1, a slot no module has,
                    // so the connect fails and the command receives no connector.
                    _slotIndex = int.TryParse(Slot.Text, out int slot) ? slot : -1;
                    new Thread(new ThreadStart(_connect)).Start();
                });
            }
            else
            {
                loading = new LoadingDialog("Connecting Pkcs#11 module...");
                this.Dispatcher.BeginInvoke((Action)delegate ()
                {
                    DialogHost.CloseDialogCommand.Execute(null, this);
                    DialogHost.Show(loading);
                    _provider = Pkcs11Module.Text;
                    _slotIndex = int.TryParse(Slot.Text, out int slot) ? slot : -1;
                    new Thread(new ThreadStart(_connect)).Start();
                });
            }
        }

        private void _connect()
        {
            TokenConnector connector = TokenConnector.GetInstance(new Token { Provider = _provider, SlotIndex = _slotIndex });
            this.Dispatcher.BeginInvoke((Action)delegate ()
            {
                DialogHost.CloseDialogCommand.Execute(null, loading);
            });
            // The command runs on the background thread, not through the Dispatcher, and may run
            // while the loading dialog's close is still queued.
            _command.Execute(connector);
        }
    }
}
