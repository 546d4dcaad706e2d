/*
 * Inherits all of FunctionBetaDotInv, overriding only the name BETAINV and code 272.
 */
namespace CYMENEX.SyvoRia.Model {
	public class FunctionBetaInv : FunctionBetaDotInv {
		public override string Name { get { return "BETAINV"; } }
		public override int Code { get { return 272; } }
	}
}
