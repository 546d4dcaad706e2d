/*
 * Exposes ZTEST under code 324, with behavior inherited unchanged from FunctionZDotTest.
 */
namespace CYMENEX.SyvoRia.Model
{
	public class FunctionZTest : FunctionZDotTest {
		public override string Name { get { return "ZTEST"; } }
		public override int Code { get { return 324; } }
	}
}
