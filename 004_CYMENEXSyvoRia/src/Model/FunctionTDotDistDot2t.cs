/*
 * Evaluates T.DIST.2T: a negative x gives a number error, otherwise it doubles the value the
 * inherited right-tail calculation returns.
 */
namespace CYMENEX.SyvoRia.Model {
	#region FunctionTDotDistDot2t
	public class FunctionTDotDistDot2t : FunctionTDotDistDotRt {
		public override string Name { get { return "T.DIST.2T"; } }
		public override int Code { get { return 16481; } }
		protected override VariantValue GetResult(double degreeFreedom, double x) {
			if (x < 0) return VariantValue.ErrorNumber;
			return 2 * base.GetResult(degreeFreedom, x).NumericValue;
		}
	}
	#endregion
}
