/*
 * Double line spacing: the row height is twice the content height, and the multiplier is 2.
 */
namespace CYMENEX.IxriVik.Layout.Engine {
	#region DoubleSpacingCalculator
	public class DoubleSpacingCalculator : MultipleSpacingCalculatorBase {
		protected override float Multiplier { get { return 2.0f; } }
		public override int CalculateSpacingCore(int rowHeight) {
			return 2 * rowHeight;
		}
	}
	#endregion
}
