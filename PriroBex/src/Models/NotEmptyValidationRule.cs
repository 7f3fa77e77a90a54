/*
 * Rejects null, empty or whitespace-only values with a fixed English message, while the other
 * rules fetch localised text.
 */
using System.Globalization;
using System.Windows.Controls;

namespace PriroBex.Models
{

    public class NotEmptyValidationRule : ValidationRule
    {

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (!string.IsNullOrWhiteSpace((value ?? "").ToString()))
            {
                return ValidationResult.ValidResult;
            }

            return new ValidationResult(false, "Field is required.");
        }
    }
}
