/*
 * Inherits all of FunctionChisqDotDistDotRt, overriding only the name CHIDIST and code 274.
 */
namespace CYMENEX.SyvoRia.Model {
	public class FunctionChiDist : FunctionChisqDotDistDotRt{
		public override string Name { get { return "CHIDIST"; } }
		public override int Code { get { return 274; } }
	}
}
