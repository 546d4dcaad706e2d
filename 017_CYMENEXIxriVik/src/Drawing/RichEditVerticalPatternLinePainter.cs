/*
 * Draws patterned lines for vertical layout by reusing the horizontal pattern painter with
 * coordinates transposed: bounds and points swap X and Y, and each segment is drawn straight down
 * at its X.
 */
namespace CYMENEX.IxriVik.Drawing {
    #region Using Directives

    using System.Drawing;
    using CYMENEX.Drawing;
    using CYMENEX.Office.Drawing;
    using CYMENEX.Office.Layout;
    using CYMENEX.Office.Utils;

    #endregion

    public class RichEditVerticalPatternLinePainter : RichEditPatternLinePainter {
        #region Static Fields

        /// <summary>
        /// A single table is shared by all instances of this class.
        /// </summary>
        static readonly PatternLinePainterParametersTable parametersTable = new PatternLinePainterParametersTable();

        #endregion

        public RichEditVerticalPatternLinePainter(IPatternLinePaintingSupport painter, DocumentLayoutUnitConverter unitConverter) : base(painter, unitConverter) {
            UseFixedWidthPattern = false;
        }

        protected override PatternLinePainterParametersTable ParametersTable { get { return parametersTable; } }

        protected override void InitializeParameters(PatternLinePainterParameters parameters) {
            parameters.Initialize(Dpi);
        }

        /// <summary>
        /// Swapping is its own inverse, so applying it twice restores the input.
        /// </summary>
        protected override RectangleF RotateBounds(RectangleF bounds) {
            return new RectangleF(bounds.Y, bounds.X, bounds.Height, bounds.Width);
        }

        protected override PointF RotatePoint(PointF pointF) {
            return new PointF(pointF.Y, pointF.X);
        }

        /// <summary>
        /// Runs from bounds.Y to bounds.Bottom at a constant X.
        /// </summary>
        protected override void DrawLine(DXPen pen, RectangleF bounds) {
            Painter.DrawLine(pen, bounds.X, bounds.Y, bounds.X, bounds.Bottom);
        }
    }
}
