/*
 * Exposes FTEST under code 310, with behavior inherited unchanged from FunctionFDotTest.
 */
namespace CYMENEX.SyvoRia.Model
{
	public class FunctionFTest : FunctionFDotTest {
		public override string Name { get { return "FTEST"; } }
		public override int Code { get { return 310; } }
	}
}
