/*
 * Inherits all of FunctionExponDotDist, overriding only the name EXPONDIST and code 280.
 */
namespace CYMENEX.SyvoRia.Model {
	public class FunctionExponDist : FunctionExponDotDist {
		public override string Name { get { return "EXPONDIST"; } }
		public override int Code { get { return 280; } }
	}
}
