/*
 * Supplies the main window's fixed navigation menu and title text. Three menu entries are built
 * from a caption, a second string and a third argument, null for the first and new Tools and News
 * instances for the others, all with automatic vertical scrolling.
 */
using System.Windows.Controls;

namespace PriroBex.Models
{
    public class MainWindowViewModel
    {
        public MenuItem[] MenuItems { get; set; }
        public string TokenName { get; set; }
        /// <summary>
        /// Not assigned in the constructor, so it stays false until a caller sets it.
        /// </summary>
        public bool FirstRun { get; set; }

        public MainWindowViewModel()
        {
            MenuItems = new MenuItem[] {
                new MenuItem("CHỨNG THƯ SÔ", "Seal", null)
                {
                    VerticalScrollBarVisibilityRequirement = ScrollBarVisibility.Auto
                },
                new MenuItem("CÔNG CỤ", "Settings", new Tools())
                {
                    VerticalScrollBarVisibilityRequirement = ScrollBarVisibility.Auto
                },
                new MenuItem("THÔNG BÁO", "BellRingOutline", new News())
                {
                    VerticalScrollBarVisibilityRequirement = ScrollBarVisibility.Auto
                }
            };
            TokenName = "NORVOVAN-CA Token Manager";
        }
    }
}
