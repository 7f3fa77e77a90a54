/*
 * Menu renderer built on a MyColorTable that draws arrows and item text white when selected and
 * dim grey otherwise, and paints check marks as a drawn tick.
 */
using System.Drawing;
using System.Windows.Forms;
using PriroBex.Common;

namespace PriroBex.Models
{
    public class MyRenderer : ToolStripProfessionalRenderer
    {
        public MyRenderer()
            : base(new MyColorTable())
        {
        }

        protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e)
        {
            ToolStripMenuItem item = e.Item as ToolStripMenuItem;
            e.ArrowColor = Color.DimGray;
            if (item != null && item.Selected)
            {
                e.ArrowColor = Color.White;
            }

            base.OnRenderArrow(e);
        }

        protected override void OnRenderItemCheck(ToolStripItemImageRenderEventArgs e)
        {
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            //Bigger rectangle so checkmark doesn't get cut off
            Rectangle rectangle = new Rectangle(e.ImageRectangle.Location, e.ImageRectangle.Size);
            // Shrinks the image box by 4 pixels per side horizontally and 6 vertically, so a 16x16
            // box becomes 8x4.
            rectangle.Inflate(-4, -6);

            // The tick runs from mid-height on the left down to the bottom a third across, then up
            // to the top-right corner; the base renderer isn't called, so no default check
            // appears.
            e.Graphics.DrawLines(Pens.Black, new[] {
                new Point(rectangle.Left, rectangle.Bottom - rectangle.Height /2), 
                new Point(rectangle.Left + rectangle.Width /3, rectangle.Bottom), 
                new Point(rectangle.Right, rectangle.Top)
            });
        }

        protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
        {
            Color textColor = e.Item.Selected ? Color.White : Color.DimGray;
            e.TextColor = textColor;
            base.OnRenderItemText(e);
        }
    }
}
