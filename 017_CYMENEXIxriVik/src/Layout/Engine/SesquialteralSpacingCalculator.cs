/*
 * One-and-a-half line spacing; integer division truncates, so a height of 5 gives 7.
 */
namespace CYMENEX.IxriVik.Layout.Engine {
	#region SesquialteralSpacingCalculator
	public class SesquialteralSpacingCalculator : MultipleSpacingCalculatorBase {
		protected override float Multiplier { get { return 1.5f; } }
		public override int CalculateSpacingCore(int rowHeight) {
			return 3 * rowHeight / 2;
		}
	}
	#endregion

}
