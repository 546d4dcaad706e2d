/*
 * Draws a step line whose style changes at split points, with each split reached by its own step.
 * The points for each step are added either before or after a style change. This depends on
 * ShouldAddNextSplitPoint, which is read from the incoming strip's style before the loop starts.
 */
using System.Collections.Generic;
using System.Linq;

namespace CYMENEX.Charts.Native
{
    public class StepLineGeometrySplittedPointStripCreator : StepLineGeometrySplittedStripCreator
    {
        public StepLineGeometrySplittedPointStripCreator(IStripSplitter stripSplitter, bool invertedStep, bool shouldAddEmptyStrip)
            : base(stripSplitter, invertedStep, shouldAddEmptyStrip)
        {
        }

        /// <summary>
        /// Appends two points per split. Without inversion it goes horizontally to the current
        /// argument, then vertically to the split's Y. For example, last (1,5), argument 3 and
        /// split Y 8 give (3,5) then (3,8). With inversion it goes vertically at the last X, then
        /// to the split point.
        /// </summary>
        private void AddStripPoints(LineStrip lineStrip, RefinedPoint point, GRealPoint2D lastPoint, ColoredStripInfo item)
        {
            if (InvertedStep)
            {
                lineStrip.Add(new GRealPoint2D(lastPoint.X, item.SplitPoint.Y));
                lineStrip.Add(item.SplitPoint);
            }
            else
            {
                var argument = point.Argument;
                lineStrip.Add(new GRealPoint2D(argument, lastPoint.Y));
                lineStrip.Add(new GRealPoint2D(argument, item.SplitPoint.Y));
            }
        }

        protected override IGeometryStrip ProcessIntervalsStrip(IGeometryStrip strip, List<IGeometryStrip> strips, IList<RefinedPoint> points, int index, List<ColoredStripInfo> coloredStripInfos)
        {
            var lineStrip = (LineStrip)strip;
            var prev = coloredStripInfos.First();
            // This flag is captured once and does not change when a new strip with another style
            // is created inside the loop.
            var shouldAddSplitPoint = lineStrip.Style.ShouldAddNextSplitPoint;
            // Each step in this interval starts where the previous one ended, beginning with the
            // strip's last point before the loop.
            var lastPoint = lineStrip.Last();
            foreach (var item in coloredStripInfos)
            {
                if (shouldAddSplitPoint)
                {
                    // The step is drawn into the strip before any style change, so it ends up in
                    // the strip that is about to close.
                    AddStripPoints(lineStrip, points[index], lastPoint, item);
                    lastPoint = lineStrip.Last();
                }
                if (!lineStrip.Style.Equals(item.Style))
                {
                    // A strip holding only its starting point is restyled in place instead of
                    // being closed as an empty segment.
                    if (lineStrip.Count != 1)
                    {
                        lineStrip.CompleteFilling();
                        strips.Add(lineStrip);
                        lineStrip = (LineStrip)CreateStrip();
                        // The new strip starts where the previous one ended, so the line stays
                        // continuous.
                        lineStrip.Add(lastPoint);
                    }
                    lineStrip.Style.Assign(item.Style);
                }
                if (!shouldAddSplitPoint)
                {
                    AddStripPoints(lineStrip, points[index], lastPoint, item);
                }
                lastPoint = lineStrip.Last();
            }
            return lineStrip;
        }
    }
}
