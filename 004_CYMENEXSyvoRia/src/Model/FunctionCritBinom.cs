/*
 * Inherits all of FunctionBinomDotInv, overriding only the name CRITBINOM and code 278.
 */
namespace CYMENEX.SyvoRia.Model {
	public class FunctionCritBinom : FunctionBinomDotInv {
		public override string Name { get { return "CRITBINOM"; } }
		public override int Code { get { return 278; } }
	}
}
