/*
 * Builds the same slanted tab outline as a GraphicsPath for any header location by computing it as
 * a top header and mapping every point through Rotate. The public GetTabPath picks an angle, swaps
 * width and height for side headers, shifts the rectangle and sets mirroring. The private overload
 * then emits six segments, passing each endpoint through Rotate with a shared offset and center.
 */
namespace CYMENEX.XtraTab.Drawing {
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using CYMENEX.XtraTab;

    public class PropertyTabPath2 : ITabPathCalculator {
        /// <summary>
        /// Top falls through the switch with angle 0, where Rotate returns points unchanged, so the
        /// result equals the plain top outline.
        /// </summary>
        public GraphicsPath GetTabPath(Rectangle bounds, TabHeaderLocation tabPos) {
            int angle = 0;
            bool x = false, y = false;
            switch (tabPos) {
                case TabHeaderLocation.Right:
                    angle = 270; bounds.Size = new Size(bounds.Height, bounds.Width); bounds.Offset(bounds.Height - 1, 0);
                    break;
                case TabHeaderLocation.Left:
                    angle = 90; bounds.Size = new Size(bounds.Height, bounds.Width); bounds.Offset(0, bounds.Width - 1); x = true;
                    break;
                case TabHeaderLocation.Bottom:
                    angle = 180; bounds.Offset(bounds.Width, bounds.Height - 1); x = true;
                    break;
            }
            return GetTabPath(bounds, angle, x, y);
        }
        GraphicsPath GetTabPath(Rectangle r, int degrees, bool mirrorX, bool mirrorY) {
            GraphicsPath p = new GraphicsPath();
            int width = r.Height - 3;
            int leftCorner = width;
            int bottomIndent = 1;
            int rightIndent = 1;
            int topCorner = 3;
            Point p1, p2;
            // The offset is the rectangle origin after the same mirror and rotation, minus the
            // origin; Rotate subtracts it from every point so the turned shape lands back on the
            // bounds. A center coordinate of 9999 makes Rotate negate that axis with no shift.
            Point offset = Rotate(degrees, Point.Empty, new PointF(mirrorX ? 9999 : 0, mirrorY ? 9999 : 0), r.X, r.Y);
            offset.Offset(-r.X, -r.Y);
            PointF center = PointF.Empty;
            if (mirrorX) center.X = r.Width / 2f;
            if (mirrorY) center.Y = r.Height / 2f;

            p1 = Rotate(degrees, offset, center, r.X, r.Bottom - bottomIndent);
            p2 = Rotate(degrees, offset, center, r.X + leftCorner, r.Bottom - bottomIndent - width);
            p.AddLine(p1, p2);
            p1 = p2;
            p2 = Rotate(degrees, offset, center, r.X + leftCorner + 5, r.Top);
            p.AddLine(p1, p2);
            p1 = p2;
            p2 = Rotate(degrees, offset, center, r.Right - rightIndent - 3, r.Top);
            p.AddLine(p1, p2);
            p1 = p2;
            p2 = Rotate(degrees, offset, center, r.Right - rightIndent, r.Top + topCorner);
            p.AddLine(p1, p2);
            p1 = p2;
            p2 = Rotate(degrees, offset, center, r.Right - rightIndent, r.Bottom - bottomIndent);
            p.AddLine(p1, p2);
            p1 = p2;

            p2 = Rotate(degrees, offset, center, r.X, r.Bottom - bottomIndent);
            p.AddLine(p1, p2);
            p1 = p2;
            return p;
        }
        Point Rotate(int degrees, Point offset, PointF center, int x, int y) {
            if (degrees == 0) return new Point(x, y);
            if (!center.IsEmpty) {
                // Mirroring reflects a coordinate about the center (x becomes 2c minus x). For
                // Bottom the mirror, the 180 degree turn and the offset together keep each x and
                // reflect y about the shifted rectangle's top row.
                if (center.X != 0) x = -x + (center.X == 9999 ? 0 : (int)(2 * center.X));
                if (center.Y != 0) y = -y + (center.Y == 9999 ? 0 : (int)(2 * center.Y));
            }
            // Rounding to two places turns the results for multiples of 90 degrees into exact 0 or
            // ±1, so the truncating int casts below do not drift by a pixel.
            float cosRes = (float)Math.Round(Math.Cos(degrees * (Math.PI / 180)), 2);
            float sinRes = (float)Math.Round(Math.Sin(degrees * (Math.PI / 180)), 2);
            Point res = Point.Empty;
            res.X = (int)(x * cosRes + y * sinRes);
            res.Y = (int)(x * -sinRes + y * cosRes);
            res.Offset(-offset.X, -offset.Y);
            return res;
        }
    }
}
