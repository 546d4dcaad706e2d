/*
 * Paints design-time decorations for a layout panel: DrawObject casts the info to the layout panel
 * type, then draws a dashed border around the display rectangle and a centred prompt text inside
 * it, each gated by its own flag in the info.
 */
using CYMENEX.Utils.Drawing;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CYMENEX.Utils.Layout
{
    public abstract class XtraLayoutPanelPaintHelper
    {
        /// <summary>
        /// One StringFormat shared by every instance, centring text both horizontally and
        /// vertically.
        /// </summary>
        private static readonly StringFormat defaultStringFormat = CreateDefaultStringFormat();

        public void DrawObject(ObjectInfoArgs e)
        {
            // Throws InvalidCastException if the info is not a layout panel info.
            DrawObjectCore((XtraLayoutPanelObjectInfoArgsBase)e);
        }

        protected virtual void DrawObjectCore(XtraLayoutPanelObjectInfoArgsBase e)
        {
            if (e.AllowDrawAdornments)
                DrawAdornments(e);
            if (e.AllowDrawUserPrompt)
                DrawUserPrompt(e);
        }

        protected virtual void DrawAdornments(XtraLayoutPanelObjectInfoArgsBase e)
        {
            DrawBorder(e.Cache, e.DisplayRect, e.AdornmentColor);
        }

        protected virtual void DrawUserPrompt(XtraLayoutPanelObjectInfoArgsBase e)
        {
            DrawString(e.Cache, "Drop controls here", e.Appearance.Font, e.UserPromptColor, e.DisplayRect);
        }

        private void DrawBorder(GraphicsCache cache, Rectangle bounds, Color color)
        {
            // A pen is created and disposed on each call because its colour varies.
            using (Pen pen = CreateDefaultPen(color))
                cache.DrawRectangle(pen, bounds);
        }

        private void DrawString(GraphicsCache cache, string s, Font font, Color color, Rectangle bounds)
        {
            cache.DrawString(s, font, cache.GetSolidBrush(color), bounds, defaultStringFormat);
        }

        protected static Pen CreateDefaultPen(Color color)
        {
            var result = new Pen(color);
            result.DashStyle = DashStyle.Dash;
            // GDI+ measures dash patterns in pen widths, so this draws 4 widths on and 2 widths
            // off.
            result.DashPattern = new[] { 4f, 2f };
            return result;
        }

        private static StringFormat CreateDefaultStringFormat()
        {
            var result = new StringFormat();
            result.Alignment = result.LineAlignment = StringAlignment.Center;
            return result;
        }
    }
}
