/*
 * Exposes WEIBULL under code 302, with behavior inherited unchanged from FunctionWeibullDotDist.
 */
namespace CYMENEX.SyvoRia.Model
{
	public class FunctionWeibull : FunctionWeibullDotDist {
		public override string Name { get { return "WEIBULL"; } }
		public override int Code { get { return 302; } }
	}
}
