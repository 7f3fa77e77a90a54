/*
 * Builds a message dialog from a type string and a text, filling a MessageDialogModel with the
 * icon name, localized title, fixed hex icon color and message, plus a localized close button
 * caption. The three public constants serve both as the type selectors callers pass in and as the
 * icon names placed in the model. The three-argument constructor also appends an optional code in
 * bold after two line breaks.
 */
using Language;
using System.Windows.Controls;
using System.Windows.Documents;

namespace PriroBex.Models
{
    /// <summary>
    /// Interaction logic for MessageDialog.xaml
    /// </summary>
    public partial class MessageDialog : UserControl
    {
        /// <summary>
        /// Each constant doubles as the icon name written into the model, so the value passed as
        /// type is also the icon that is shown.
        /// </summary>
        public static readonly string INFO_MESSAGE = "Information";
        public static readonly string ERROR_MESSAGE = "CloseCircle";
        public static readonly string WARNING_ICON = "AlertCircle";
        public MessageDialog(string type, string message)
        {
            InitializeComponent();
            this._init(type, message);
        }

        public MessageDialog(string type, string message, string code)
        {
            InitializeComponent();
            this._init(type, message);
            // A null or empty code leaves the dialog the same as the two-argument constructor.
            if (!string.IsNullOrEmpty(code))
            {
                this.Messages.Inlines.Add(new LineBreak());
                this.Messages.Inlines.Add(new LineBreak());
                this.Messages.Inlines.Add(new Run(code) { FontWeight = System.Windows.FontWeights.Bold });
            }
        }

        private void _init(string type, string message)
        {
            // Equals is called on the constant, so a null type does not throw. Any type other than
            // the warning or error constant, null included, falls to the information branch.
            if (WARNING_ICON.Equals(type))
            {
                this.DataContext = new Models.MessageDialogModel
                {
                    Icon = MessageDialog.WARNING_ICON,
                    Title = LanguageUtil.GetInstance().GetValue(LanguageKey.WARNING),
                    IconColor = "#eb6709",
                    Message = message
                };
            }
            else if (ERROR_MESSAGE.Equals(type))
            {
                this.DataContext = new Models.MessageDialogModel
                {
                    Icon = MessageDialog.ERROR_MESSAGE,
                    Title = LanguageUtil.GetInstance().GetValue(LanguageKey.ERROR),
                    IconColor = "#ff4c52",
                    Message = message
                };
            }
            else
            {
                this.DataContext = new Models.MessageDialogModel
                {
                    Icon = MessageDialog.INFO_MESSAGE,
                    Title = LanguageUtil.GetInstance().GetValue(LanguageKey.MESSAGE),
                    IconColor = "#3e8ef7",
                    Message = message
                };
            }
            this.CloseBtn.Content = LanguageUtil.GetInstance().GetValue(LanguageKey.BTN_CLOSE);
        }
    }
}
