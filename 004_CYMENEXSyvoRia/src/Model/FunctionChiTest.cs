/*
 * Inherits all of FunctionChisqDotTest, overriding only the name CHITEST and code 306.
 */
namespace CYMENEX.SyvoRia.Model {
	public class FunctionChiTest : FunctionChisqDotTest {
		public override string Name { get { return "CHITEST"; } }
		public override int Code { get { return 306; } }
	}
}
