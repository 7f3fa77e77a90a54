/*
 * Lists the dialog kinds, numbered from 1, each tagged with a Description attribute for readable
 * text.
 */
using System.ComponentModel;

namespace PriroBex.Common
{
    public enum DialogType
    {
        [Description("Loading with action in backgroud")] LOADING = 1,
        [Description("Info message dialog")] INFO_MESSAGE = 2,
        [Description("Warning message dialog")] WARNING_MESSAGE = 3,
        [Description("Error message dialog")] ERROR_MESSAGE = 4,
        [Description("Confirm message dialog")] CONFIRM_MESSAGE = 5
    }
}
