/*
 * Registers reference and area tokens for three codes each, plus a TableTemp entry, on top of the
 * base factory's table. Unlike the name factory, these codes map to the absolute, non-Rel types.
 */
namespace CYMENEX.SyvoRia.Model {
	#region CommonParsedThingFactory
	public class CommonParsedThingFactory : ParsedThingFactoryBase {
		protected override void InitializeFactory() {
			base.InitializeFactory();
			AddProduct(58, typeof(ParsedThingRef3d), new ParsedThingRef3dCreator());
			AddProduct(90, typeof(ParsedThingRef3d), new ParsedThingRef3dCreator());
			AddProduct(122, typeof(ParsedThingRef3d), new ParsedThingRef3dCreator());
			AddProduct(59, typeof(ParsedThingArea3d), new ParsedThingArea3dCreator());
			AddProduct(91, typeof(ParsedThingArea3d), new ParsedThingArea3dCreator());
			AddProduct(123, typeof(ParsedThingArea3d), new ParsedThingArea3dCreator());
			// This is the only code here outside the three-per-product groups.
			AddProduct(6424, typeof(ParsedThingTableTemp), new ParsedThingTableTempCreator());
		}
	}
	#endregion
}
