/*
 * Builds range-area strips whose colour changes along the series. ProcessIntervalsStrip compares
 * the current strip's style with the newest coloured interval. It either extends the strip or
 * closes it into strips and starts a new one in the new style. The new strip begins at the old
 * strip's last span, so neighbouring colours share an edge.
 */
using System.Collections.Generic;
using System.Linq;

namespace CYMENEX.Charts.Native {

    public class RangeAreaGeometrySplittedStripCreator : AreaGeometrySplittedStripCreator {

        public RangeAreaGeometrySplittedStripCreator(IStripSplitter stripSplitter) : base(stripSplitter) {
        }

        protected override IGeometryStrip ProcessIntervalsStrip(IGeometryStrip strip, List<IGeometryStrip> strips, IList<RefinedPoint> points, int index, List<ColoredStripInfo> coloredStripInfos) {
            var rangeStrip = (RangeStrip)strip;
            var lastStrip = coloredStripInfos.Last();
            var refinedPoint = points[index];
            var stripRange = new StripRange(new GRealPoint2D(refinedPoint.Argument, refinedPoint.Value2), new GRealPoint2D(refinedPoint.Argument, refinedPoint.Value1));
            // A strip holding only its first span may take the new style without a split, unless
            // the style asks for the next point to be kept as a split point.
            if((rangeStrip.Style.Equals(lastStrip.Style) || rangeStrip.Count == 1) && !rangeStrip.Style.ShouldAddNextSplitPoint) {
                if(!rangeStrip.Style.HasColor)
                    rangeStrip.Style.Assign(lastStrip.Style);
                rangeStrip.Add(stripRange);
            }
            else {
                // With the flag set, the point closes the old strip and also seeds the new one.
                // Example: spans at x=1 and x=2, then x=3 in a new style. Without the flag, the
                // new strip gets spans 2 and 3. With it, the old strip gets 3 and the new one
                // starts at 3.
                bool needAdd = rangeStrip.Style.ShouldAddNextSplitPoint;
                if(needAdd)
                    rangeStrip.Add(stripRange);
                rangeStrip.CompleteFilling(null, null);
                strips.Add(rangeStrip);
                // Taken after the optional add, so this is the very last span of the strip just
                // closed.
                var range = new StripRange(rangeStrip.TopStrip.Last(), rangeStrip.BottomStrip.Last());
                rangeStrip = (RangeStrip)CreateStrip(lastStrip.Style);
                rangeStrip.Add(range);
                if(!needAdd)
                    rangeStrip.Add(stripRange);
            }

            return rangeStrip;
        }

        protected override IGeometryStrip AddStripElementCore(IList<RefinedPoint> points, int index, IGeometryStrip strip) {
            RefinedPoint refinedPoint = points[index];
            var top = new GRealPoint2D(refinedPoint.Argument, refinedPoint.Value2);
            var bottom = new GRealPoint2D(refinedPoint.Argument, refinedPoint.Value1);
            ((RangeStrip)strip).Add(new StripRange(top, bottom));
            return strip;
        }
    }
}
