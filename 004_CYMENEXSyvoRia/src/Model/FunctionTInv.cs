/*
 * Exposes TINV under code 332, passing a two-tailed probability p to the base as 1 - p/2, so 0.1
 * becomes 0.95.
 */
namespace CYMENEX.SyvoRia.Model
{
	#region FunctionTInv
	public class FunctionTInv : FunctionTDotInv {
		public override string Name { get { return "TINV"; } }
		public override int Code { get { return 332; } }
		protected override double GetResult(double probability, double degFreedom) {
			return	base.GetResult(1 - (probability / 2), degFreedom);
		}
	}
	#endregion
}
