/*
 * Builds step-area strips that change colour along the series. Points go through ProcessSplitStrip
 * with the given splitter, which calls ProcessIntervalsStrip. When the newest coloured interval's
 * style differs from the current strip's, the current strip is closed into strips and a new one is
 * started. The step's flat and vertical segments are then placed on one side of the break or the
 * other. Which side depends on InvertedStep and on whether the new style is the owner style.
 */
using System.Collections.Generic;
using System.Linq;

namespace CYMENEX.Charts.Native {
    public class StepAreaGeometrySplittedStripCreator : StepAreaGeometryStripCreator {
        readonly IStripSplitter stripSplitter;

        /// <summary>
        /// When true, the strip begun at a colour change takes that interval's style.
        /// </summary>
        protected virtual bool ShouldColorNewStrip { get { return true; } }

        public StepAreaGeometrySplittedStripCreator(IStripSplitter stripSplitter, bool invertedStep) : base(invertedStep) {
            this.stripSplitter = stripSplitter;
        }
        protected override IGeometryStrip ProcessIntervalsStrip(IGeometryStrip strip, List<IGeometryStrip> strips, IList<RefinedPoint> points, int index, List<ColoredStripInfo> coloredStripInfos) {
            var rangeStrip = (RangeStrip)strip;
            var lastStrip = coloredStripInfos.Last();
            // Lets the strip started at the first point take the first interval's style, instead
            // of being closed after a single point.
            bool firstStrip = index == 1 && stripSplitter.NeedContinueFirstStrip;
            if(rangeStrip.Style.Equals(lastStrip.Style) || firstStrip) {
                if(firstStrip)
                    rangeStrip.Style.Assign(lastStrip.Style);
                return AddStripElementCore(points, index, strip); ;
            }
            var refinedPoint = points[index];
            double pointArgument = refinedPoint.Argument;
            GRealPoint2D lastTopPoint = rangeStrip.TopStrip.Last();
            GRealPoint2D lastBottomPoint = rangeStrip.BottomStrip.Last();
            double pointValue = GetActualValue(refinedPoint);
            double pointMinValue = GetPointMinValue(refinedPoint);
            // The Equals test already failed above, so this is true only when the new interval
            // uses the owner style.
            bool sameStyle = rangeStrip.Style.Equals(lastStrip.Style) || lastStrip.Style.StyleKey == GeometryStripStyleKey.OwnerStyle;
            if(sameStyle) {
                if(!InvertedStep) {
                    // Owner style, not inverted: the flat step to the new argument stays in the
                    // old strip. Example: last point (1, 5) and new point (3, 8). The old strip
                    // gains (3, 5), and the new strip starts at (3, 8).
                    rangeStrip = ProcessNotInverted(strips, rangeStrip, pointArgument, lastTopPoint, lastBottomPoint, lastStrip.Style);
                }
            }

            rangeStrip.CompleteFilling(null, null);
            strips.Add(rangeStrip);
            rangeStrip = (RangeStrip)CreateStrip();
            if(ShouldColorNewStrip)
                rangeStrip.Style.Assign(lastStrip.Style);
            if(!sameStyle) {
                // Another style: the new strip is seeded at the old strip's last x with the old
                // values. Example: not inverted, last (1, 5), new (3, 8). The new strip gets (1,
                // 5), then (3, 5), then (3, 8).
                rangeStrip = ProcessNotInverted(strips, rangeStrip, lastTopPoint.X, lastTopPoint, lastBottomPoint, lastStrip.Style);
                if(!InvertedStep) {
                    rangeStrip = ProcessNotInverted(strips, rangeStrip, pointArgument, lastTopPoint, lastBottomPoint, lastStrip.Style);
                }
            }
            // Inverted: the rise comes first, at the old x. Example: last (1, 5) and new (3, 8)
            // give (1, 8) and then (3, 8), after the (1, 5) seed when the style differs.
            if(InvertedStep) {
                rangeStrip.TopStrip.Add(new GRealPoint2D(lastTopPoint.X, pointValue));
                rangeStrip.BottomStrip.Add(new GRealPoint2D(lastTopPoint.X, pointMinValue));
            }
            rangeStrip.TopStrip.Add(new GRealPoint2D(pointArgument, pointValue));
            rangeStrip.BottomStrip.Add(new GRealPoint2D(pointArgument, pointMinValue));

            return rangeStrip;
        }

        /// <summary>
        /// Adds one horizontal step point at the given argument, at the previous top and bottom
        /// heights. Subclasses can override it to shape the flat part differently.
        /// </summary>
        protected virtual RangeStrip ProcessNotInverted(List<IGeometryStrip> strips, RangeStrip rangeStrip, double pointArgument, GRealPoint2D lastTopPoint, GRealPoint2D lastBottomPoint, GeometryStripStyle stripStyle) {
            rangeStrip.TopStrip.Add(new GRealPoint2D(pointArgument, lastTopPoint.Y));
            rangeStrip.BottomStrip.Add(new GRealPoint2D(pointArgument, lastBottomPoint.Y));
            return rangeStrip;
        }

        internal override IGeometryStrip AddStripElement(IList<RefinedPoint> points, int index, IGeometryStrip strip, List<IGeometryStrip> strips) {
            // Splitting and colour tracking are delegated to ProcessSplitStrip, which uses this
            // class's splitter.
            return ProcessSplitStrip(stripSplitter, points, index, strip, strips);
        }
        internal override bool CanProcessPoint(RefinedPoint point) {
            return stripSplitter.CanProcessPoint(point);
        }
    }
}
