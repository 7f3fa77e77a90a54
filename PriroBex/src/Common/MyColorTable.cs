using System.Drawing;
using System.Windows.Forms;

namespace PriroBex.Common
{
    /// <summary>
    /// The tray menu's colours: white, with the selected item in the program's blue (MyRenderer
    /// writes its text in white).
    /// </summary>
    public class MyColorTable : ProfessionalColorTable
    {
        private static readonly Color Accent = Color.FromArgb(0x3e, 0x8e, 0xf7);

        public override Color MenuItemSelected => Accent;
        public override Color MenuItemSelectedGradientBegin => Accent;
        public override Color MenuItemSelectedGradientEnd => Accent;
        public override Color MenuItemBorder => Accent;
        public override Color ToolStripDropDownBackground => Color.White;
        public override Color ImageMarginGradientBegin => Color.White;
        public override Color ImageMarginGradientMiddle => Color.White;
        public override Color ImageMarginGradientEnd => Color.White;
    }
}
