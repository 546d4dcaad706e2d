/*
 * Draws an antialiased ellipse filled with the current Color over a transparent, double-buffered
 * background, so only the circle shows. Assigning a different Color repaints the control.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CYMENEX.XtraEditors.ColorWheel
{
    [DXToolboxItem(false)]
    public class ColorIndicator : Control
    {
        private Color color;
        
        public ColorIndicator()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer, true);
            BackColor = Color.Transparent;
        }

        public Color Color
        {
            get
            {
                return color;
            }
            set
            {
                // Returning early on an equal value avoids a repaint when the same color is
                // assigned again.
                if (Color == value)
                {
                    return;
                }
                color = value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            var brush = new SolidBrush(Color);
            Rectangle clientRectangle = ClientRectangle;
            // Shrinking by one pixel keeps the ellipse's right and bottom edges inside the client
            // area; a 20x20 control fills a 19x19 ellipse at 0,0.
            clientRectangle.Width--;
            clientRectangle.Height--;
            e.Graphics.FillEllipse(brush, clientRectangle);
        }
    }
}
