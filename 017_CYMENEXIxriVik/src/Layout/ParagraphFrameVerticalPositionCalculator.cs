/*
 * Converts a paragraph frame's vertical position between model offsets and absolute layout Y. A
 * non-zero location.Y holds an offset plus one, measured from the paragraph origin, the page or
 * the page client area and converted to layout units. A zero Y falls back to aligning the frame
 * within bounds chosen by the same position type. CalculateFloatingObjectOffsetY goes the other
 * way, turning a layout Y back into a model offset.
 */
namespace CYMENEX.IxriVik.Layout {
    public class ParagraphFrameVerticalPositionCalculator {
        /// <summary>
        /// Converts between model units, used by the location and the heights, and layout units,
        /// used by placementInfo.
        /// </summary>
        readonly CYMENEX.Office.DocumentModelUnitToLayoutUnitConverter unitConverter;
        public ParagraphFrameVerticalPositionCalculator(CYMENEX.Office.DocumentModelUnitToLayoutUnitConverter unitConverter) {
            this.unitConverter = unitConverter;
        }
        public virtual int CalculateAbsoluteFloatingObjectY(CYMENEX.IxriVik.Model.IParagraphFrameLocation location, Layout.FloatingObjectTargetPlacementInfo placementInfo, int actualHeight) {
            if (location.Y != 0) {
                // The stored Y is one more than the offset, so a Y of 1 places the frame exactly
                // at the base position.
                var y = CalculateAbsoluteFloatingObjectYCore(location.VerticalPositionType, location.Y - 1, placementInfo);
                // A frame that would run past the page bottom is pulled up to end on it, but never
                // above 0. With a bottom of 1000 and a height of 300, a Y of 800 moves to 700.
                if (y + unitConverter.ToLayoutUnits(location.Height) > placementInfo.PageBounds.Bottom)
                    y = System.Math.Max(0, placementInfo.PageBounds.Bottom - unitConverter.ToLayoutUnits(location.Height));
                return y;
            }
            var alignBounds = CalculateAlignBounds(location, placementInfo);
            return CalculateAbsoluteParagraphFrameVerticalAlignmentPosition(location.VerticalPositionAlignment, alignBounds, actualHeight);
        }
        /// <summary>
        /// Pulls y up until the converted height ends at targetBounds.Bottom, then clamps it to
        /// Top, so Top wins when the object is taller than the target. Top 0, bottom 500, y 450 and
        /// height 100 give 400.
        /// </summary>
        protected virtual int ValidateY(int y, int actualHeight, System.Drawing.Rectangle targetBounds) {
            int actualHeightInLayoutUnits = unitConverter.ToLayoutUnits(actualHeight);
            int bottomOffset = y + actualHeightInLayoutUnits;
            if (bottomOffset >= targetBounds.Bottom)
                y -= bottomOffset - targetBounds.Bottom;
            if (y < targetBounds.Top)
                y = targetBounds.Top;
            return y;
        }
        /// <summary>
        /// Returns the model offset from the base that the position type names; Margin measures
        /// from ColumnBounds here. Unknown types go to ThrowInternalException.
        /// </summary>
        public virtual int CalculateFloatingObjectOffsetY(CYMENEX.IxriVik.Model.ParagraphFrameVerticalPositionType verticalPositionType, int y, Layout.FloatingObjectTargetPlacementInfo placementInfo) {
            switch (verticalPositionType) {
                case CYMENEX.IxriVik.Model.ParagraphFrameVerticalPositionType.Paragraph:
                    return (unitConverter.ToModelUnits(y - placementInfo.OriginY));
                case CYMENEX.IxriVik.Model.ParagraphFrameVerticalPositionType.Page:
                    return (unitConverter.ToModelUnits(y - placementInfo.PageBounds.Y));
                case CYMENEX.IxriVik.Model.ParagraphFrameVerticalPositionType.Margin:
                    return (unitConverter.ToModelUnits(y - placementInfo.ColumnBounds.Y));
                default:
                    CYMENEX.Office.Utils.Exceptions.ThrowInternalException();
                    return 0;
            }
        }
        int CalculateAbsoluteFloatingObjectYCore(CYMENEX.IxriVik.Model.ParagraphFrameVerticalPositionType type, int offsetY, Layout.FloatingObjectTargetPlacementInfo placementInfo) {
            switch (type) {
                case CYMENEX.IxriVik.Model.ParagraphFrameVerticalPositionType.Paragraph:
                    return (placementInfo.OriginY + unitConverter.ToLayoutUnits(offsetY));
                case CYMENEX.IxriVik.Model.ParagraphFrameVerticalPositionType.Page:
                    return (placementInfo.PageBounds.Y + unitConverter.ToLayoutUnits(offsetY));
                case CYMENEX.IxriVik.Model.ParagraphFrameVerticalPositionType.Margin:
                    return (placementInfo.PageClientBounds.Y + unitConverter.ToLayoutUnits(offsetY));
                default:
                    CYMENEX.Office.Utils.Exceptions.ThrowInternalException();
                    return 0;
            }
        }
        /// <summary>
        /// For Paragraph the result is an empty rectangle at OriginY, so Top and Bottom are both
        /// OriginY and every alignment places the frame relative to that one line.
        /// </summary>
        protected internal System.Drawing.Rectangle CalculateAlignBounds(CYMENEX.IxriVik.Model.IParagraphFrameLocation location, Layout.FloatingObjectTargetPlacementInfo placementInfo) {
            switch (location.VerticalPositionType) {
                case CYMENEX.IxriVik.Model.ParagraphFrameVerticalPositionType.Page:
                    return placementInfo.PageBounds;
                case CYMENEX.IxriVik.Model.ParagraphFrameVerticalPositionType.Margin:
                    return placementInfo.PageClientBounds;
                case CYMENEX.IxriVik.Model.ParagraphFrameVerticalPositionType.Paragraph:
                    return new System.Drawing.Rectangle(0, placementInfo.OriginY, 0, 0);
                default:
                    CYMENEX.Office.Utils.Exceptions.ThrowInternalException();
                    return System.Drawing.Rectangle.Empty;
            }
        }
        /// <summary>
        /// actualHeight is in model units and is converted here. For Center, top 100, bottom 500
        /// and height 100 give 300 - 50 = 250. Both halves use integer division, so odd values
        /// round toward zero.
        /// </summary>
        protected internal virtual int CalculateAbsoluteParagraphFrameVerticalAlignmentPosition(CYMENEX.IxriVik.Model.ParagraphFrameVerticalPositionAlignment alignment, System.Drawing.Rectangle alignBounds, int actualHeight) {
            switch (alignment) {
                case CYMENEX.IxriVik.Model.ParagraphFrameVerticalPositionAlignment.Inline:
                case CYMENEX.IxriVik.Model.ParagraphFrameVerticalPositionAlignment.Top:
                case CYMENEX.IxriVik.Model.ParagraphFrameVerticalPositionAlignment.Inside:
                case CYMENEX.IxriVik.Model.ParagraphFrameVerticalPositionAlignment.None:
                    return alignBounds.Top;
                case CYMENEX.IxriVik.Model.ParagraphFrameVerticalPositionAlignment.Bottom:
                case CYMENEX.IxriVik.Model.ParagraphFrameVerticalPositionAlignment.Outside:
                    return alignBounds.Bottom - unitConverter.ToLayoutUnits(actualHeight);
                case CYMENEX.IxriVik.Model.ParagraphFrameVerticalPositionAlignment.Center:
                    return (alignBounds.Bottom + alignBounds.Top) / 2 - unitConverter.ToLayoutUnits(actualHeight) / 2;
                default:
                    CYMENEX.Office.Utils.Exceptions.ThrowInternalException();
                    return 0;
            }
        }
    }
}
