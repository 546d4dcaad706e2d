/*
 * Builds step lines. Each point adds a step to its actual value in a LineStrip, and the
 * invertedStep flag passed to AddStepToPoint chooses the step's direction.
 */
using System.Collections.Generic;

namespace CYMENEX.Charts.Native {
    public class StepLineGeometryStripCreator: LineGeometryStripCreator {
        readonly bool invertedStep;
        protected bool InvertedStep { get { return invertedStep; } }
        public StepLineGeometryStripCreator(bool invertedStep, bool shouldAddEmptyStrip = false) : base(false, shouldAddEmptyStrip) {
            this.invertedStep = invertedStep;
        }
        protected override IGeometryStrip AddStripElementCore(IList<RefinedPoint> points, int index, IGeometryStrip strip) {
            var refinedPoint = points[index];
            ((LineStrip)strip).AddStepToPoint(new GRealPoint2D(refinedPoint.Argument, GetActualValue(refinedPoint)), invertedStep);
            return strip;
        }
    }
}
