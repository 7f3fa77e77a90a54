using System.Drawing;

namespace PriroBex.Properties
{
    /// <summary>
    /// The program's embedded resources.
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// The tray and window icon (Logo_NORVOVAN.ico, a blank placeholder here).
        /// </summary>
        internal static Icon Logo_NORVOVAN
        {
            get { return new Icon(typeof(Resources).Assembly.GetManifestResourceStream("PriroBex.Properties.Logo_NORVOVAN.ico")); }
        }
    }
}
