/*
 * Builds the outline of a tab header as a GraphicsPath for the ITabPathCalculator interface.
 * GetTabPath sends Top and Bottom locations to GetTabPathTopBottom, which draws six straight
 * segments from the header rectangle. For Bottom it flips the rectangle vertically first, so both
 * positions share one set of point formulas.
 */
namespace CYMENEX.XtraTab.Drawing {
    using System.Drawing;
    using System.Drawing.Drawing2D;

    public class PropertyTabPath1 : ITabPathCalculator {
        public GraphicsPath GetTabPath(Rectangle r, TabHeaderLocation tabPos) {
            switch (tabPos) {
                case TabHeaderLocation.Top:
                case TabHeaderLocation.Bottom:
                    return GetTabPathTopBottom(r, tabPos == TabHeaderLocation.Bottom);
                default:
                    return GetTabPathLeftRight(r, tabPos == TabHeaderLocation.Right);
            }
        }
        GraphicsPath GetTabPathLeftRight(Rectangle r, bool right) {
            return null;
        }

        /// <summary>
        /// For r = (0,0,100,20) it traces width 17 and the points (0,19), (17,2), (22,0), (96,0),
        /// (99,3), (99,19) and back to (0,19). The result is a long slanted left edge, a small
        /// bevel at the top right and a flat bottom.
        /// </summary>
        GraphicsPath GetTabPathTopBottom(Rectangle r, bool bottom) {
            GraphicsPath p = new GraphicsPath();
            int width = r.Height - 3;
            int leftCorner = width;
            int bottomIndent = 1;
            int rightIndent = 1;
            int topCorner = 3;

            // Moving Y to the last row and negating Height makes r.Top the old bottom and r.Bottom
            // one above the old top, so the same formulas draw the shape upside down; width and
            // topCorner change sign to match.
            if (bottom) {
                r.Offset(0, r.Height - 1);
                r.Height = 0 - r.Height;
                width = 0 - width;
                bottomIndent = 0;
                topCorner = -3;
            }

            Point p1 = new Point(r.X, r.Bottom - bottomIndent);
            Point p2 = new Point(r.X + leftCorner, r.Bottom - bottomIndent - width);
            p.AddLine(p1, p2);
            p1 = p2;
            p2 = new Point(r.X + leftCorner + 5, r.Top);
            p.AddLine(p1, p2);
            p1 = p2;
            p2 = new Point(r.Right - rightIndent - 3, r.Top);
            p.AddLine(p1, p2);
            p1 = p2;
            p2 = new Point(r.Right - rightIndent, r.Top + topCorner);
            p.AddLine(p1, p2);
            p1 = p2;
            p2 = new Point(r.Right - rightIndent, r.Bottom - bottomIndent);
            p.AddLine(p1, p2);
            p1 = p2;
            p2 = new Point(r.X, r.Bottom - bottomIndent);
            p.AddLine(p1, p2);
            p1 = p2;
            return p;
        }
    }
}
