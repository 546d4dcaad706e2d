/*
 * Exposes TTEST under code 316, with behavior inherited unchanged from FunctionTDotTest.
 */
namespace CYMENEX.SyvoRia.Model
{
	public class FunctionTTest : FunctionTDotTest {
		public override string Name { get { return "TTEST"; } }
		public override int Code { get { return 316; } }
	}
}
