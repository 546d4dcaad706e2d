/*
 * Exposes GAMMADIST under code 286, with behavior inherited unchanged from FunctionGammaDotDist.
 */
namespace CYMENEX.SyvoRia.Model
{
	public class FunctionGammaDist : FunctionGammaDotDist {
		public override string Name { get { return "GAMMADIST"; } }
		public override int Code { get { return 286; } }
	}
}
