/*
 * Places rectangles without overlap by keeping two RectanglesLayout instances over the same
 * bounds: one holds only occupied rectangles, and the other also holds excluded regions. Every
 * rectangle placed or added as occupied is recorded in both, so the two differ only by the
 * excluded regions. The useExcludedRegions flag chooses which layout a placement or check
 * consults. The overlapping indent widens rectangles being tested and shrinks excluded ones.
 */
using CYMENEX.Utils;

namespace CYMENEX.Charts.Native {
    public class RectanglesLayoutAlgorithm {
        readonly RectanglesLayout layout;
        readonly RectanglesLayout layoutWithExcludedRegions;
        readonly int overlappingIndent;


        public RectanglesLayoutAlgorithm(DXRectangle bounds, int overlappingIndent) {
            // A collapsed bounds is replaced by a fixed area starting at -16384 with width and
            // height 32767; any other bounds grows by the indent on every side.
            if(bounds.IsCollapsed)
                bounds = new DXRectangle(-16384, -16384, 32767, 32767);
            else
                bounds.Inflate(overlappingIndent, overlappingIndent);
            this.layout = new RectanglesLayout(bounds);
            this.layoutWithExcludedRegions = new RectanglesLayout(bounds);
            this.overlappingIndent = overlappingIndent;
        }

        public RectanglesLayoutAlgorithm(int overlappingIndent)
            : this(DXRectangle.Empty, overlappingIndent) {
        }

        public DXRectangle ArrangeRectangle(DXRectangle rect, DXRectangle validRect, bool useExcludedRegions) {
            return ArrangeRectangle(rect, validRect, useExcludedRegions, DXRectangle.Empty);
        }

        public DXRectangle ArrangeRectangle(DXRectangle rect, DXRectangle validRect, bool useExcludedRegions, DXRectangle tempExcludedRect) {
            // The valid area grows by half the rectangle plus the indent, so a 20×10 rectangle
            // with indent 2 inflates it by 12 and 7.
            if(!validRect.IsCollapsed)
                validRect.Inflate(rect.Width / 2 + overlappingIndent, rect.Height / 2 + overlappingIndent);
            if(!tempExcludedRect.IsCollapsed)
                tempExcludedRect.Inflate(-overlappingIndent, -overlappingIndent);
            if(useExcludedRegions) {
                rect = layoutWithExcludedRegions.ArrangeRectangle(rect, overlappingIndent, validRect, tempExcludedRect);
                layout.AddOccupiedRectangle(rect);
            } else {
                rect = layout.ArrangeRectangle(rect, overlappingIndent, validRect, tempExcludedRect);
                layoutWithExcludedRegions.AddOccupiedRectangle(rect);
            }
            return rect;
        }

        public void AddExcludedRectangle(DXRectangle rect) {
            // Excluded regions shrink by the indent and go only into the second layout, so
            // placements and checks with useExcludedRegions false ignore them.
            rect.Inflate(-overlappingIndent, -overlappingIndent);
            layoutWithExcludedRegions.AddOccupiedRectangle(rect);
        }

        public void AddOccupiedRectangle(DXRectangle rect) {
            layoutWithExcludedRegions.AddOccupiedRectangle(rect);
            layout.AddOccupiedRectangle(rect);
        }

        public bool IsEmptyRegion(DXRectangle rect, bool useExcludedRegions) {
            rect.Inflate(overlappingIndent, overlappingIndent);
            return useExcludedRegions ? layoutWithExcludedRegions.IsEmptyRegion(rect, DXRectangle.Empty) : layout.IsEmptyRegion(rect, DXRectangle.Empty);
        }

        public bool IsEmptyRegionByList(DXRectangle rect, bool useExcludedRegions) {
            rect.Inflate(overlappingIndent, overlappingIndent);
            return useExcludedRegions ? layoutWithExcludedRegions.IsEmptyRegionByList(rect) : layout.IsEmptyRegionByList(rect);
        }
    }
}
