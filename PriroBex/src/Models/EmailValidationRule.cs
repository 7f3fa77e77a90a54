/*
 * Checks a WPF-bound value as an email address. Blank input gets the localised required-field
 * message and malformed input gets the localised format message.
 */
using Language;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Controls;

namespace PriroBex.Models
{
    public class EmailValidationRule : ValidationRule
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

            Regex regex = new Regex(@"^[a-zA-Z0-9]([\w\.-]*[a-zA-Z0-9])?@[a-zA-Z0-9][\w\.-]*[a-zA-Z0-9]\.[a-zA-Z][a-zA-Z\.]*[a-zA-Z]$");
            if (!regex.IsMatch(value as string))
            {
                return new ValidationResult(false, languageUtil.GetValue(LanguageKey.INVALID_EMAIL_FORMAT));
            }

            return ValidationResult.ValidResult;
        }
    }
}
