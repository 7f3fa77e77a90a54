using System.Configuration;

namespace PriroBex.Properties
{
    /// <summary>
    /// The program's settings, from the applicationSettings section of its App.config.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Where ProductUpdater.CheckForNewVersion asks for a newer version.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("http://127.0.0.1:5080/update")]
        public string UPDATER_URI
        {
            get { return (string)this["UPDATER_URI"]; }
        }

        /// <summary>
        /// Where ProductUpdater.SendInstallInfo reports an installation.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("http://127.0.0.1:5080/install")]
        public string SEND_INFO_URI
        {
            get { return (string)this["SEND_INFO_URI"]; }
        }
    }
}
