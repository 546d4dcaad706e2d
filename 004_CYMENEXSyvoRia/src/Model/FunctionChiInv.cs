/*
 * Inherits all of FunctionChisqDotInvDotRt, overriding only the name CHIINV and code 275.
 */
namespace CYMENEX.SyvoRia.Model {
	public class FunctionChiInv : FunctionChisqDotInvDotRt {
		public override string Name { get { return "CHIINV"; } }
		public override int Code { get { return 275; } }
	}
}
