/*
 * Turns a service error code into localized text by using the code as a language key, falling back
 * to a fixed default message when the lookup gives null or empty.
 */
using Language;
namespace PriroBex.Common
{
    public class NorvovanCAClientWSUtil
    {
        public static string GetServiceErrorMessage(string code)
        {
            string defaultError = "Lỗi không xác định";
            string message = LanguageUtil.GetInstance().GetValue(code);
            if (string.IsNullOrEmpty(message))
            {
                return defaultError;
            }
            return message;
        }
    }
}
