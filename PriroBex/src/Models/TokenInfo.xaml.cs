/*
 * A control that reads the connected token's hardware details once, in its constructor, and binds
 * them as seven rows of localized label and value, coded "1" to "7", through a Data object that
 * holds a list of Info items. If the read fails, the constructor throws a plain exception with the
 * message "unplug" in place of the original error, so creating the control fails too.
 */
using TokenManager.Entitites;
using TokenManager.Pkcs11Service;
using Language;
using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace PriroBex.Models
{
    /// <summary>
    /// Interaction logic for TokenInfo.xaml
    /// </summary>
    public partial class TokenInfo : UserControl
    {
        public TokenInfo()
        {
            InitializeComponent();
            TokenHardwareInfo info = null;
            try
            {
                // Only this call is guarded. A null result is not caught and would throw once the
                // rows read its fields.
                info = TokenConnector.GetInstance().GetHardwareInfo();
            }
            catch (Exception)
            {
                throw new Exception("unplug");
            }

            var lan = LanguageUtil.GetInstance();

            // The version row puts the localized hardware label before the hardware version, while
            // row 4 uses that same label as its name and shows the model.
            var items = new List<Info>
            {
                new Info{ Code="1", Name=lan.GetValue(LanguageKey.TOKEN_NAME), Description = info.TokenName},

                new Info{ Code="2", Name=lan.GetValue(LanguageKey.TOKEN_AUTHOR), Description = info.Manufactor },

                new Info{ Code="3", Name=lan.GetValue(LanguageKey.VERSION), Description= lan.GetValue (LanguageKey.HARDWARE_IND) + " " + info.HardwareVersion},

                new Info{ Code="4", Name=lan.GetValue(LanguageKey.HARDWARE_IND), Description= info.Model},

                new Info{ Code="5", Name=lan.GetValue(LanguageKey.SERIAL_TITLE), Description= info.SerialNumber },

                new Info{ Code="6", Name=lan.GetValue(LanguageKey.PRIVATE_MEMFREE), Description= info.PrivateMemFree },

                new Info{ Code="7", Name=lan.GetValue(LanguageKey.PUBLIC_MEMFREE), Description= info.PublicMemFree },
            };

            this.Title.Text = lan.GetValue(LanguageKey.MENU_TOKEN_INFO);

            var data = new Data { Items = items };

            this.DataContext = data;
        }

        public class Data
        {
            public List<Info> Items { get; set; }
        }

        /// <summary>
        /// One row: Code is its fixed position as a string, Name is the localized label, and
        /// Description is the token value.
        /// </summary>
        public class Info
        {
            public string Code { get; set; }
            public string Name { get; set; }
            public string Description { get; set; }
        }
    }
}
