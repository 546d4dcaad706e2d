/*
 * Exposes FINV under code 282 on top of FunctionFDotInv.
 */
namespace CYMENEX.SyvoRia.Model
{
	#region FunctionFInv
	public class FunctionFInv : FunctionFDotInv {
		public override string Name { get { return "FINV"; } }
		public override int Code { get { return 282; } }
		protected override VariantValue GetResult(double degreeFreedom1, double degreeFreedom2, double probability) {
			// A probability of zero gives the number error.
			if (probability == 0.0)
				return VariantValue.ErrorNumber;
			// The probability is complemented before the base calculation, so 0.05 becomes 0.95.
			return GetResultCore(degreeFreedom1, degreeFreedom2, 1 - probability);
		}
	}
	#endregion
}
