/*
 * Builds the choice lists for a service pack screen in one of two ways: from a comma-separated
 * string of codes, or from a ServicePackResponse that carries certificate profiles, validity times
 * and customer contact details. Each choice becomes a SelectServicePackItem that pairs display
 * text with a string value.
 */
using Language;
using System.Collections.Generic;

namespace PriroBex.Models
{
    public class SelectServicePackModel
    {
        public string SelectServiceLabel { get; set; }
        public List<SelectServicePackItem> ServicePackItems { get; set; }
        public string SelectTimeLabel { get; set; }
        public List<SelectServicePackItem> ValidityTimeImtes { get; set; }

        public string CustomerPhone { get; set; }

        public string CustomerEmail { get; set; }

        /// <summary>
        /// The name the customer types for the request; the service pack reply carries none.
        /// </summary>
        public string CustomerName { get; set; }

        /// <summary>
        /// Each comma-separated code becomes one item, with the code as its value and the code plus
        /// the localized year suffix as its text. For example, "1,2" gives values "1" and "2".
        /// Empty entries are kept, so "1,,2" adds an empty item. The validity list and customer
        /// fields stay null here.
        /// </summary>
        public SelectServicePackModel(string servicePacks)
        {
            var spCodes = servicePacks.Split(',');
            ServicePackItems = new List<SelectServicePackItem>();
            var lan = LanguageUtil.GetInstance();
            foreach (var spCode in spCodes)
            {
                var item = new SelectServicePackItem()
                {
                    DisplayText = string.Format("{0} {1}", spCode, lan.GetValue(LanguageKey.YEAR_IND)),
                    Value = spCode
                };
                ServicePackItems.Add(item);
            }
            SelectServiceLabel = lan.GetValue(LanguageKey.SP_SELECT);
        }
        /// <summary>
        /// Null entries in either list are skipped. The response, its validatyTime, certProfile and
        /// customer objects, and both inner lists must not be null, or the constructor throws.
        /// </summary>
        public SelectServicePackModel(ServicePackResponse servicePackResp) 
        {
            ValidityTimeImtes = new List<SelectServicePackItem>();
            var lan = LanguageUtil.GetInstance();

            foreach (var validaty in servicePackResp.validatyTime.listValidity)
            {
                if (validaty != null)
                {
                    // Numbers become strings through concatenation. For example, a validity value
                    // of 12 gives Value "12", and a profile id works the same way.
                    var item = new SelectServicePackItem()
                    {
                        DisplayText = validaty.name,
                        Value = validaty.value + ""
                    };
                    ValidityTimeImtes.Add(item);
                }
            }
            ServicePackItems = new List<SelectServicePackItem>();
            foreach (var certPro in servicePackResp.certProfile.listCertificateProfile)
            {
                if (certPro != null)
                {
                    ServicePackItems.Add(new SelectServicePackItem
                    {
                        DisplayText = certPro.name,
                        Value = certPro.id + "",
                    });
                }
            }
            SelectServiceLabel = lan.GetValue(LanguageKey.SP_SELECT);
            SelectTimeLabel = lan.GetValue(LanguageKey.SP_SELECT_TIME);
            CustomerEmail = servicePackResp.customer.cstmrEmail;
            CustomerPhone = servicePackResp.customer.cstmrMobileNumber;
        }
    }

    /// <summary>
    /// One selectable entry: DisplayText is what is shown, and Value holds the code or id as a
    /// string.
    /// </summary>
    public class SelectServicePackItem
    {
        public string DisplayText { get; set; }
        public string Value { get; set; }
    }
}
