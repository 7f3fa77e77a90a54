/*
 * Bindable fields for MessageDialog: icon name, localized title, icon color as a hex string and
 * message text.
 */
namespace PriroBex.Models
{
    public class MessageDialogModel
    {
        public string Icon { get; set; }
        public string Title { get; set; }
        public string IconColor { get; set; }
        public string Message { get; set; }
    }
}
