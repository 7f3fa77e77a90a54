/*
 * Builds the About screen's data from app registry values and localized labels, then binds it as
 * the DataContext. AboutDataContext carries the app name, a version line and a list of AboutItem
 * rows. AboutViewTemplateSelector picks a DataTemplate for each row by its Type and looks the
 * template up from the container's resources.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Navigation;

namespace PriroBex.Models
{
    /// <summary>
    /// Interaction logic for About.xaml
    /// </summary>
    public partial class About : UserControl
    {
        public About()
        {
            InitializeComponent();
            var lang = global::Language.LanguageUtil.GetInstance();
            // None of these items sets Type, so each keeps 0 and is drawn with the fallback
            // normal-text template.
            var listInfo = new List<AboutItem>
                {
                    new AboutItem { Name = lang.GetValue(global::Language.LanguageKey.TECHNICAL_SUPPORT), Description = TokenManager.Util.SystemUtil.GetAppRegKey("PhoneNumber") },
                    new AboutItem { Name = "Email", Description = TokenManager.Util.SystemUtil.GetAppRegKey("Email") },
                    new AboutItem { Name = "Website", Description = TokenManager.Util.SystemUtil.GetAppRegKey("Website") }
                };
            // Version joins the localized VERSION label directly to the registry version with no
            // separator, and dev mode then appends " (Dev)".
            var aboutDataContext = new AboutDataContext
            {
                AppName = TokenManager.Util.SystemUtil.GetAppRegKey("AppName"),
                Version = string.Concat(lang.GetValue(global::Language.LanguageKey.VERSION), TokenManager.Util.SystemUtil.GetAppRegKey("Version")),
                Items = listInfo
            };

            if (App.IsDevMode)
            {
                aboutDataContext.Version = aboutDataContext.Version + " (Dev)";
            }
            this.DataContext = aboutDataContext;
        }

        private void OpenPageRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
        }
    }

    public class AboutDataContext
    {
        public string Version { get; set; }
        public string AppName { get; set; }
        public List<AboutItem> Items { get; set; }
    }

    public class AboutViewTemplateSelector : DataTemplateSelector
    {
        public override System.Windows.DataTemplate SelectTemplate(object item, System.Windows.DependencyObject container)
        {
            var element = container as FrameworkElement;
            // Type 1 maps to NormalTextTemplate and 2 to HyperlinkTemplate. Any other value,
            // including the unset 0, falls back to NormalTextTemplate.
            switch ((item as AboutItem).Type)
            {
                case AboutItem.NORMAL_TEXT:
                    return element.FindResource("NormalTextTemplate") as System.Windows.DataTemplate;
                case AboutItem.HYPERLINK:
                    return element.FindResource("HyperlinkTemplate") as System.Windows.DataTemplate;
                default:
                    return element.FindResource("NormalTextTemplate") as System.Windows.DataTemplate;
            }
        }
    }

    /// <summary>
    /// Type takes NORMAL_TEXT or HYPERLINK and decides the row template in
    /// AboutViewTemplateSelector.
    /// </summary>
    public class AboutItem
    {
        public const int NORMAL_TEXT = 1;
        public const int HYPERLINK = 2;
        public string Name { get; set; }
        public string Description { get; set; }
        public int Type { get; set; }
    }
}
