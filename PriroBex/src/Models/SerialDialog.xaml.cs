using Language;
using log4net;
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace PriroBex.Models
{
    /// <summary>
    /// Interaction logic for SerialDialog.xaml
    /// </summary>
    public partial class SerialDialog : UserControl
    {
        private static readonly ILog _log = log4net.LogManager.GetLogger(typeof(SerialDialog));

        public SerialDialog()
        {
            InitializeComponent();
            // A missing label is logged and leaves the text empty instead of failing the dialog.
            try
            {
                this.Title.Text = LanguageUtil.GetInstance().GetValue(LanguageKey.TOKEN_SERIAL_TITLE);
                this.CloseBtn.Content = LanguageUtil.GetInstance().GetValue(LanguageKey.BTN_CLOSE);
                this.Copy.Content = LanguageUtil.GetInstance().GetValue(LanguageKey.SERIAL_COPY_BTN);
            }
            catch (Exception e)
            {
                _log.Error(e);
            }
        }

        /// <summary>
        /// Copies whatever text the Serial block holds, then closes and says so; clipboard errors
        /// are logged and the dialog stays open.
        /// </summary>
        private void Copy_Click(Object sender, RoutedEventArgs e)
        {
            try
            {
                // The copy flag keeps the serial on the clipboard after this process exits.
                Clipboard.SetDataObject(Serial.Text, true);
                string copied = LanguageUtil.GetInstance().GetValue(LanguageKey.SERIAL_COPY_SUCCESS);
                MaterialDesignThemes.Wpf.DialogHost.CloseDialogCommand.Execute(null, this);
                MaterialDesignThemes.Wpf.DialogHost.Show(new MessageDialog(MessageDialog.INFO_MESSAGE, copied), "RootDialog");
            }
            catch (Exception ex)
            {
                LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType).Error("Cannot copy serial to clipboard. " + ex.Message, ex);
            }
        }
    }
}
