/*
 * Inherits all of FunctionBinomDotDist, overriding only the name BINOMDIST and code 273.
 */
namespace CYMENEX.SyvoRia.Model {
	using CYMENEX.Office.Core.Internal;

	public class FunctionBinomDist : FunctionBinomDotDist {
		public override string Name { get { return "BINOMDIST"; } }
		public override int Code { get { return 273; } }
	}
}
