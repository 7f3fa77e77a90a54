/*
 * Describes one tool card: an icon name, title, description, integer Type and the buttons it
 * offers. Each ToolCommand pairs button text with a command key string.
 */
namespace PriroBex.Models
{
    public class ToolModel
    {
        public string Icon { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public ToolCommand[] Commands { get; set; }

        public int Type { get; set; }
    }

    public class ToolCommand
    {
        public string Text { get; set; }
        public string Command { get; set; }
    }
}
