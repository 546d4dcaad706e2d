/*
 * Feeds stacked values into colour-split area strips. The top is each point's stacked maximum and
 * the bottom its stacked minimum, not zero.
 */
namespace CYMENEX.Charts.Native {
    public class StackedAreaGeometrySplittedStripCreator : AreaGeometrySplittedStripCreator {

        protected override double GetActualValue(RefinedPoint refinedPoint) {
            // Points must implement IStackedPoint, or the cast throws.
            return ((IStackedPoint)refinedPoint).MaxValue;
        }
        protected override double GetPointMinValue(RefinedPoint refinedPoint) {
            return ((IStackedPoint)refinedPoint).MinValue;
        }
        public StackedAreaGeometrySplittedStripCreator(IStripSplitter stripSplitter) : base(stripSplitter) {
        }
    }
}
