/*
 * Builds step-area strips. The top edge steps to each point through AddStepToPoint, using the
 * invertedStep flag. The bottom edge gets a plain point at the minimum value through the
 * overridable AddBottomStrip. The fill is never closed, and Stacked or split subclasses reuse this
 * stepping.
 */
using System.Collections.Generic;
namespace CYMENEX.Charts.Native {
    public class StepAreaGeometryStripCreator : AreaGeometryStripCreator {
        readonly bool invertedStep;

        protected internal override bool Closed { get { return false; } }

        protected internal override bool ShouldAddEmptyStrip { get { return true; } }

        protected bool InvertedStep { get { return invertedStep; } }

        public StepAreaGeometryStripCreator(bool invertedStep) {
            this.invertedStep = invertedStep;
        }

        protected internal override IGeometryStrip CreateStrip() {
            return new RangeStrip();
        }
        protected override IGeometryStrip AddStripElementCore(IList<RefinedPoint> points, int index, IGeometryStrip strip) {
            var refinedPoint = points[index];
            var rangeStrip = (RangeStrip)strip;
            // Only the top is stepped here. The bottom follows AddBottomStrip, which by default
            // links points directly.
            rangeStrip.TopStrip.AddStepToPoint(new GRealPoint2D(refinedPoint.Argument, GetActualValue(refinedPoint)), invertedStep);
            AddBottomStrip(refinedPoint, rangeStrip);

            return strip;
        }

        /// <summary>
        /// Virtual so that a subclass can step the bottom edge as well, or change its base.
        /// </summary>
        protected virtual void AddBottomStrip(RefinedPoint refinedPoint, RangeStrip rangeStrip) {
            rangeStrip.BottomStrip.Add(new GRealPoint2D(refinedPoint.Argument, GetPointMinValue(refinedPoint)));
        }
    }
}
