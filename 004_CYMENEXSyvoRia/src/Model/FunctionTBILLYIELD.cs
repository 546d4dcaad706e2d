/*
 * Computes the bill yield as (100 - price) * 360 / (price * days), so price 98 over 180 days gives
 * 720/17640 ≈ 0.0408.
 */
namespace CYMENEX.SyvoRia.Model {
	public class FunctionTBillYield : FunctionTBillBase {
		#region Properties
		public override string Name { get { return "TBILLYIELD"; } }
		public override int Code { get { return 440; } }
		#endregion
		protected override VariantValue GetResult(double daysPassed, double price) {
			double result = (100 - price) * 360 / (price * daysPassed);
			return result;
		}
	}
}
