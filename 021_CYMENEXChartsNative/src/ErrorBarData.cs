/*
 * Holds one computed error bar: the source point, its center, the top and bottom ends, and a skip
 * flag fixed at construction.
 */
namespace CYMENEX.Charts.Native {
    public class ErrorBarData {
        public bool ShouldBeSkipped { get; }
        public double Center { get; }
        public double Top { get; }
        public double Bottom { get; }
        public RefinedPoint RefinedPoint { get; }
        public ErrorBarData(RefinedPoint refinedPoint, double center, double top, double bottom, bool shouldBeSkipped) {
            Center = center;
            Top = top;
            Bottom = bottom;
            RefinedPoint = refinedPoint;
            ShouldBeSkipped = shouldBeSkipped;
        }
        /// <summary>
        /// The text shows the point's argument and Value1 but leaves out the skip flag.
        /// </summary>
        public override string ToString() {
            return string.Format("ErrorBarData(RefPoint({0}, {1}), center: {2}, top: {3}, bottom: {4}", RefinedPoint.Argument, RefinedPoint.Value1, Center, Top, Bottom);
        }
    }
}
