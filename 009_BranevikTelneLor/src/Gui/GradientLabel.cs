/*
 * A Label that paints its own background as a horizontal gradient. Setting either color
 * invalidates the control so the next paint uses the new value. The defaults are the system's
 * active caption colors.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Branevik.TelneLor.Gui
{
    /// <summary>
    /// A label whose background shades from LeftColor to RightColor.
    /// </summary>
    public class GradientLabel : Label
    {
        private Color leftColor = SystemColors.ActiveCaption;
        private Color rightColor = SystemColors.GradientActiveCaption;

        public Color LeftColor
        {
            get { return leftColor; }
            set { leftColor = value; Invalidate(); }
        }

        public Color RightColor
        {
            get { return rightColor; }
            set { rightColor = value; Invalidate(); }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // LinearGradientBrush throws on a rectangle with no area, so nothing is painted until
            // the label has a size.
            if (Width <= 0 || Height <= 0)
                return;
            using (LinearGradientBrush brush = new LinearGradientBrush(ClientRectangle, leftColor, rightColor, LinearGradientMode.Horizontal))
                e.Graphics.FillRectangle(brush, ClientRectangle);
        }
    }
}
