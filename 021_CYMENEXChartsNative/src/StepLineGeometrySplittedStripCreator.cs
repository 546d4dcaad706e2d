/*
 * Builds step-line geometry that changes style at split points. Each split becomes a vertical
 * segment, and a strip is closed and restarted when the style changes. The injected splitter
 * decides which points are processed and is passed to the base ProcessSplitStrip. InvertedStep
 * chooses whether the horizontal run comes before or after the vertical splits.
 */
using System.Collections.Generic;
using System.Linq;

namespace CYMENEX.Charts.Native
{
    public class StepLineGeometrySplittedStripCreator : StepLineGeometryStripCreator
    {
        private readonly IStripSplitter stripSplitter;

        public StepLineGeometrySplittedStripCreator(IStripSplitter stripSplitter,
                                                    bool invertedStep, bool shouldAddEmptyStrip)
            : base(invertedStep, shouldAddEmptyStrip)
        {
            this.stripSplitter = stripSplitter;
        }

        /// <summary>
        /// Closes the finished strip and adds it to the output. It then returns a new strip with
        /// the given style, starting at prevPoint so that segments join.
        /// </summary>
        private LineStrip RecreateStrip(LineStrip lineStrip, List<IGeometryStrip> strips, GeometryStripStyle style, GRealPoint2D prevPoint)
        {
            lineStrip.CompleteFilling();
            strips.Add(lineStrip);
            lineStrip = (LineStrip)this.CreateStrip(style);
            lineStrip.Add(prevPoint);
            return lineStrip;
        }

        internal override IGeometryStrip AddStripElement(IList<RefinedPoint> points, int index, 
                                                         IGeometryStrip strip, List<IGeometryStrip> strips)
        {
            return this.ProcessSplitStrip(stripSplitter, points, index, strip, strips);
        }

        protected override IGeometryStrip ProcessIntervalsStrip(IGeometryStrip strip, List<IGeometryStrip> strips,
                                                                IList<RefinedPoint> points, int index, 
                                                                List<ColoredStripInfo> coloredStripInfos)
        {
            var lineStrip = (LineStrip)strip;
            var currInfo = coloredStripInfos.First();
            var anchorPoint = lineStrip.Last();
            // Holds true while the strip contains only its starting point. Such a strip can adopt
            // a new style without being split.
            bool isEmptyStrip = lineStrip.Count == 1;
            var shouldAddSplitPoint = lineStrip.Style.ShouldAddNextSplitPoint;
            // When the first interval's style key differs and no split point is requested, a new
            // strip is started before any step is drawn. The flag is then re-read from the new
            // style.
            if (currInfo.Style.StyleKey != lineStrip.Style.StyleKey && !shouldAddSplitPoint)
            {
                lineStrip = this.RecreateStrip(lineStrip, strips, currInfo.Style, anchorPoint);
                shouldAddSplitPoint = lineStrip.Style.ShouldAddNextSplitPoint;
            }
            if (!InvertedStep)
            {
                // Without inversion the horizontal run comes first. For example, anchor (1,5),
                // argument 3 and split Ys 6 and 8 produce (3,5), (3,6) and (3,8).
                lineStrip.Add(new GRealPoint2D(points[index].Argument, anchorPoint.Y));
            }
            foreach (var info in coloredStripInfos)
            {
                anchorPoint = lineStrip.Last();
                // A split at the current Y would add a zero-length vertical segment.
                if (anchorPoint.Y == info.SplitPoint.Y)
                {
                    continue;
                }

                if (lineStrip.Style.Equals(info.Style) || isEmptyStrip)
                {
                    if (!lineStrip.Style.HasColor)
                        lineStrip.Style.Assign(info.Style);

                    isEmptyStrip = false;
                }
                else if (!shouldAddSplitPoint)
                {
                    lineStrip = this.RecreateStrip(lineStrip, strips, info.Style, anchorPoint);
                }
                lineStrip.Add(new GRealPoint2D(anchorPoint.X, info.SplitPoint.Y));
            }

            if (InvertedStep)
            {
                // With inversion the vertical splits sit at the previous X, and the step ends at
                // the current argument and actual value.
                var actualValue = GetActualValue(points[index]);
                lineStrip.Add(new GRealPoint2D(points[index].Argument, actualValue));
            }

            var lastInfo = coloredStripInfos.Last();
            // Here the strip ends at its last point, and a new strip in the last interval's style
            // continues from there.
            if (shouldAddSplitPoint)
            {
                anchorPoint = lineStrip.Last();
                lineStrip = this.RecreateStrip(lineStrip, strips, lastInfo.Style, anchorPoint);
            }
            return lineStrip;
        }

        internal override bool CanProcessPoint(RefinedPoint point)
        {
            return stripSplitter.CanProcessPoint(point);
        }
    }
}
