/*
 * Evaluates the inverse right-tail chi-squared distribution by turning the right-tail probability
 * into a left-tail one and reusing the base class path.
 */
namespace CYMENEX.SyvoRia.Model {
	public class FunctionChisqDotInvDotRt : FunctionChisqDotInv {
		public override string Name { get { return "CHISQ.INV.RT"; } }
		public override int Code { get { return 16488; } }
		/// <summary>
		/// The endpoints swap meaning: 0 would reach the base as 1, which it rejects, and 1 gives
		/// 0. Otherwise 0.05 reaches the base as 0.95.
		/// </summary>
		protected override VariantValue GetResult(double degreeFreedom, double probability) {
			if (probability == 0.0)
				return VariantValue.ErrorNumber;
			else if (probability == 1.0)
				return 0.0;
			else
				return base.GetResult(degreeFreedom, 1.0 - probability);
		}
	}
}
