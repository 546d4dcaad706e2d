/*
 * Computes the discount rate as (redemption - price) / (redemption * yearFrac), so 97, 100 and 0.5
 * give 3/50 = 0.06.
 */
namespace CYMENEX.SyvoRia.Model {
	public class FunctionDisc : FunctionsUsingYearFracBase {
		#region Properties
		public override string Name { get { return "DISC"; } }
		public override int Code { get { return 435; } }
		#endregion
		protected override VariantValue GetFinalResult(double price, double redemption, double yearFrac) {
			return (redemption - price) / (redemption * yearFrac);
		}
	}
}
