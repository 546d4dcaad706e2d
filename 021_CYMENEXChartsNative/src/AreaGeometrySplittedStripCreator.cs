/*
 * Builds filled-area geometry that changes style at split points within an interval. For each
 * colored split, the current RangeStrip gets a vertical range running from the split point down to
 * a bottom value computed at the split's X. When the style changes, the strip is closed and a new
 * one is started. The injected splitter decides which points this creator handles, and it is
 * passed to the base ProcessSplitStrip.
 */
using System.Collections.Generic;
using System.Linq;

namespace CYMENEX.Charts.Native
{
    public class AreaGeometrySplittedStripCreator : AreaGeometryStripCreator
    {
        private readonly IStripSplitter stripSplitter;

        public AreaGeometrySplittedStripCreator(IStripSplitter stripSplitter)
        {
            this.stripSplitter = stripSplitter;
        }

        protected override IGeometryStrip ProcessIntervalsStrip(IGeometryStrip strip, List<IGeometryStrip> strips, IList<RefinedPoint> points, 
                                                              int index, List<ColoredStripInfo> coloredStripInfos)
        {
            var rangeStrip = (RangeStrip)strip;
            var firstInfo = coloredStripInfos.First();
            // The bottom anchor is read once, before the loop, so every split in this interval
            // computes its bottom value from the same starting point.
            var anchorPoint = rangeStrip.BottomStrip.Last();
            var currPoint = points[index];
            var minValue = GetPointMinValue(currPoint);
            foreach (var info in coloredStripInfos)
            {
                var topStripAnchor = rangeStrip.TopStrip.Last();
                // If the top edge already ends at this split point, adding the range again would
                // duplicate it.
                if (topStripAnchor == info.SplitPoint)
                {
                    continue;
                }
                // The bottom value at the split's X comes from the last bottom point, the current
                // point's argument and its minimum value.
                var anchor = SplitHelper.CalcPointByRangeAnchorValue(anchorPoint.Y, anchorPoint.X, minValue, currPoint.Argument, info.SplitPoint.X);
                var currRange = new StripRange(info.SplitPoint, new GRealPoint2D(info.SplitPoint.X, anchor));
                // The strip keeps growing when its style matches the split's style, or when it
                // holds only one range, unless the style asks for the next split point.
                if ((rangeStrip.Style.Equals(info.Style) || rangeStrip.Count == 1) && !rangeStrip.Style.ShouldAddNextSplitPoint)
                {
                    // An uncolored strip takes on this interval's style instead of being split.
                    if (!rangeStrip.Style.HasColor)
                    {
                        rangeStrip.Style.Assign(info.Style);
                    }
                    rangeStrip.Add(currRange);
                }
                else
                {
                    bool shouldAddSplitPoint = rangeStrip.Style.ShouldAddNextSplitPoint;
                    // With this flag set, the split range closes the old strip. Otherwise it opens
                    // the new strip after the shared boundary.
                    if (shouldAddSplitPoint)
                    {
                        rangeStrip.Add(currRange);
                    }
                    rangeStrip.CompleteFilling();
                    strips.Add(rangeStrip);
                    // The new strip starts with the old strip's last top and bottom points, so
                    // adjacent fills meet without a gap.
                    StripRange prevRange = new StripRange(rangeStrip.TopStrip.Last(), rangeStrip.BottomStrip.Last());
                    rangeStrip = (RangeStrip)CreateStrip(info.Style);
                    rangeStrip.Add(prevRange);
                    if (!shouldAddSplitPoint)
                    {
                        rangeStrip.Add(currRange);
                    }
                }
            }
            return rangeStrip;
        }

        internal override IGeometryStrip AddStripElement(IList<RefinedPoint> points, int index, IGeometryStrip strip, List<IGeometryStrip> strips)
        {
            return this.ProcessSplitStrip(stripSplitter, points, index, strip, strips);
        }

        internal override bool CanProcessPoint(RefinedPoint point)
        {
            return stripSplitter.CanProcessPoint(point);
        }
    }
}
