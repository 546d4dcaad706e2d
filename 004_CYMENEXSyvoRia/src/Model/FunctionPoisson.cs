/*
 * Exposes POISSON under code 300, with behavior inherited unchanged from FunctionPoissonDotDist.
 */
namespace CYMENEX.SyvoRia.Model
{
	public class FunctionPoisson : FunctionPoissonDotDist {
		public override string Name { get { return "POISSON"; } }
		public override int Code { get { return 300; } }
	}
}
