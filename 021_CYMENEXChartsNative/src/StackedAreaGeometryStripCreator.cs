/*
 * Draws stacked areas between each point's stacked minimum and maximum. Every other step comes
 * from AreaGeometryStripCreator.
 */
namespace CYMENEX.Charts.Native {
    public class StackedAreaGeometryStripCreator : AreaGeometryStripCreator {

        protected override double GetActualValue(RefinedPoint refinedPoint) {
            return ((IStackedPoint)refinedPoint).MaxValue;
        }
        protected override double GetPointMinValue(RefinedPoint refinedPoint) {
            return ((IStackedPoint)refinedPoint).MinValue;
        }
    }
}
