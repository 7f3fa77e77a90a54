/*
 * WPF validation rule for the user PIN. A blank value gets a prompt to enter one, and a value
 * shorter than the token's minimum PIN length gets an error that names that minimum.
 */
using Language;
using System;
using System.Windows.Controls;
using TokenManager.Pkcs11Service;

namespace PriroBex.Models
{
    public class UserPinRule : ValidationRule
    {
        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            LanguageUtil languageUtil = LanguageUtil.GetInstance();
            if (string.IsNullOrWhiteSpace((value ?? "").ToString()))
            {
                return new ValidationResult(false, languageUtil.GetValue(LanguageKey.INPUT_USER_PIN));
            }
            // If reading the minimum from the token throws, the minimum stays 0, so only the blank
            // check applies.
            int minLength = 0;
            try
            {
                minLength = TokenConnector.GetMinUserPINLength(false);
            }
            catch (Exception)
            {
            }
            if (((string)value).Length < minLength)
            {
                // The minimum replaces the NUMBER marker in the message: with a minimum of 6,
                // entering "1234" gives the message with "6" in place of NUMBER.
                string inputUserPinError = languageUtil.GetValue(LanguageKey.INPUT_USER_PIN_ERROR).Replace("NUMBER", "" + minLength);
                return new ValidationResult(false, inputUserPinError);
            }
            return ValidationResult.ValidResult;
        }
    }
}
