/*
 * Dialog that reads two text boxes into a P12Data, closes itself and passes that P12Data to the
 * command the caller supplied.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MaterialDesignThemes.Wpf;

namespace PriroBex.Test
{
    // Interaction logic for P12Input.xaml
    public partial class P12Input : UserControl
    {
        public class P12Data
        {
            public String DataBase64 { get; set; }
            public String Password { get; set; }
        }

        private ICommand _command;

        public P12Input(ICommand command)
        {
            InitializeComponent();
            _command = command;
        }

        private void RunCommand(object sender, RoutedEventArgs e)
        {
            if (this.Dispatcher.CheckAccess())
            {
                DialogHost.CloseDialogCommand.Execute(null, this);
            }
            else
            {
                this.Dispatcher.BeginInvoke((Action)delegate ()
                {
                    DialogHost.CloseDialogCommand.Execute(null, this);
                });
            }
            // When called off the UI thread, the close is only queued, so the command may run
            // before the dialog has closed.
            _command.Execute(new P12Data { DataBase64 = InputTxt.Text, Password = P12Pass.Text });
        }
    }
}
