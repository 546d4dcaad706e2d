/*
 * Exposes GAMMAINV under code 287, with behavior inherited unchanged from FunctionGammaDotInv.
 */
namespace CYMENEX.SyvoRia.Model
{
	public class FunctionGammaInv : FunctionGammaDotInv {
		public override string Name { get { return "GAMMAINV"; } }
		public override int Code { get { return 287; } }
	}
}
