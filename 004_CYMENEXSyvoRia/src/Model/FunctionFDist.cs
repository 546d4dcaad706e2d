/*
 * Exposes FDIST under code 281, with behavior inherited unchanged from FunctionFDotDistDotRt.
 */
namespace CYMENEX.SyvoRia.Model
{
	public class FunctionFDist : FunctionFDotDistDotRt {
		public override string Name { get { return "FDIST"; } }
		public override int Code { get { return 281; } }
	}
}
