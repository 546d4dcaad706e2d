namespace CYMENEX.Utils.Drawing
{
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    /// <summary>
    /// Provides helper methods to draw adorners.
    /// </summary>
    public static class DXControlPaint 
    {
        /// <summary>
        /// Draws the mesh grid pattern.
        /// </summary>
        public static void DrawGrid(Graphics graphics, Rectangle r, Size pixelsBetweenDots, Color color)
        {
            using (SolidBrush brush = new SolidBrush(color))
            {
                // Dots start half a step in and use only the size of r, not its location. Width 35
                // with step 10 puts dots at x 5, 15 and 25. Steps must be positive or the loop
                // never advances.
                for (int width = pixelsBetweenDots.Width / 2; width < r.Width; width += pixelsBetweenDots.Width)
                {
                    for (int height = pixelsBetweenDots.Height / 2; height < r.Height; height += pixelsBetweenDots.Height)
                    {
                        graphics.FillEllipse(brush, width, height, 2, 2);
                    }
                }
            }
        }

        /// <summary>
        /// Draws the dashed border for the specified control.
        /// </summary>
        public static void DrawDashedBorder(Graphics graphics, Control control, Color backColor)
        {
            DrawDashedBorder(graphics, control.ClientRectangle, backColor);
        }

        /// <summary>
        /// Draws the dashed border for the specified client rectangle and background color.
        /// </summary>
        public static void DrawDashedBorder(Graphics graphics, Rectangle clientRect, Color backColor)
        {
            DrawDashedBorder(graphics, clientRect, backColor, 1f);
        }

        /// <summary>
        /// Draws the dashed border for the specified client rectangle and background color.
        /// </summary>
        public static void DrawDashedBorder(Graphics graphics, Rectangle clientRect, Color backColor, float width)
        {
            using (Pen pen = CreateDashedPen(backColor, width))
            {
                // DrawRectangle covers width plus one pixel, so shrinking keeps the right and
                // bottom edges inside. A 100-pixel-wide client draws at x 0 to 99.
                clientRect.Width--;
                clientRect.Height--;
                graphics.DrawRectangle(pen, clientRect);
            }
        }
        static Pen CreateDashedPen(Color backColor, float width = 1)
        {
            return new Pen(CreatePenColor(backColor), width) { DashStyle = DashStyle.Dash };
        }
        static Color CreatePenColor(Color backColor)
        {
            // Backgrounds with brightness of 0.5 or more get a darker pen, and darker ones get a
            // lighter pen, so the border always contrasts.
            return backColor.GetBrightness() >= 0.5 ? ControlPaint.Dark(backColor) : ControlPaint.Light(backColor);
        }
    }
}
