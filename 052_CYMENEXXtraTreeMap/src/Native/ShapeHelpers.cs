/*
 * Splits a rectangular border into four edge rectangles, and resolves border colors and thickness.
 * RectangularBorderLayout asks the border for its top, bottom, left and right pieces once, in its
 * constructor, and then exposes them read-only. BorderHelper builds that layout from the border's
 * ActualThickness and hands it with ActualColor to RectangularBorder.Render.
 */
using CYMENEX.Drawing;
using CYMENEX.Utils.Serializing;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using CYMENEX.XtraTreeMap;


namespace CYMENEX.XtraTreeMap.Native
{
    #region RectangularBorderLayout
    public class RectangularBorderLayout
    {
        readonly RectangularBorder border;
        Rectangle topRect;
        Rectangle bottomRect;
        Rectangle leftRect;
        Rectangle rightRect;

        public Rectangle TopRect { get { return topRect; } }
        public Rectangle BottomRect { get { return bottomRect; } }
        public Rectangle LeftRect { get { return leftRect; } }
        public Rectangle RightRect { get { return rightRect; } }

        /// <summary>
        /// The layout is computed once here; a changed rectangle or thickness needs a new instance.
        /// </summary>
        public RectangularBorderLayout(RectangularBorder border, Rectangle rect, int actualThickness)
        {
            this.border = border;
            CalculateLayout(rect, actualThickness);
        }

        void CalculateLayout(Rectangle rect, int actualThickness)
        {
            topRect = border.CalcBorderItem(rect, RectangularBorder.RectangularBorderItem.TopItem, actualThickness);
            bottomRect = border.CalcBorderItem(rect, RectangularBorder.RectangularBorderItem.BottomItem, actualThickness);
            leftRect = border.CalcBorderItem(rect, RectangularBorder.RectangularBorderItem.LeftItem, actualThickness);
            rightRect = border.CalcBorderItem(rect, RectangularBorder.RectangularBorderItem.RightItem, actualThickness);
        }
    }
    #endregion
    public sealed class BorderHelper
    {
        /// <summary>
        /// A hidden border draws nothing, and no layout is built for it.
        /// </summary>
        public static void RenderBorder(IRenderer renderer, RectangularBorder border, Rectangle rect)
        {
            if (border.Visible)
            {
                RectangularBorderLayout borderLayout = new RectangularBorderLayout(border, rect, border.ActualThickness);
                RectangularBorder.Render(renderer, borderLayout, border.ActualColor);
            }
        }
        /// <summary>
        /// An empty color means "use the automatic one". For example, Color.Empty with Red gives
        /// Red, while Blue with Red gives Blue.
        /// </summary>
        public static Color CalculateBorderColor(Color borderColor, Color automaticBorderColor)
        {
            if (!borderColor.IsEmpty) return borderColor;
            return automaticBorderColor;
        }
        public static Color CalculateBorderColor(BorderBase border, Color automaticBorderColor)
        {
            return CalculateBorderColor(border.ActualColor, automaticBorderColor);
        }
        /// <summary>
        /// A hidden border takes up 0 width; a visible one uses the given thickness, not a value
        /// read from the border.
        /// </summary>
        public static int CalculateBorderThickness(BorderBase border, int thickness)
        {
            if (!border.Visible)
                return 0;
            return thickness;
        }
    }
}
