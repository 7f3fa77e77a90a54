/*
 * Checks a WPF-bound value as a phone number: blank input gets the localised required-field
 * message, and anything else must be all ASCII digits.
 */
using Language;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Controls;

namespace PriroBex.Models
{
    public class PhoneNumberValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            //initial instance
            var languageUtil = LanguageUtil.GetInstance();

            //Check field is null
            if (string.IsNullOrWhiteSpace((value ?? "").ToString()))
            {
                return new ValidationResult(false, languageUtil.GetValue(LanguageKey.FIELD_IS_REQUIRED));
            }
            // Spaces, dashes and a leading plus are rejected, so 0123456789 passes but +44 123
            // fails.
            Regex regex = new Regex(@"^[0-9]+$");
            if (!regex.IsMatch(value as string))
            {
                return new ValidationResult(false, languageUtil.GetValue(LanguageKey.INVALID_PHONE_FORMAT));
            }

            return ValidationResult.ValidResult;
        }
    }
}
