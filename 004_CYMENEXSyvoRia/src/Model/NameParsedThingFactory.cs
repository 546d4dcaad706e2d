/*
 * Adds reference and area tokens plus a TableTemp entry on top of the base factory's table. The
 * same codes that other factories map to absolute types produce the Rel variants here, so
 * reference tokens from this factory are built as Rel types.
 */
namespace CYMENEX.SyvoRia.Model {
	#region NameParsedThingFactory
	public class NameParsedThingFactory : ParsedThingFactoryBase {
		protected override void InitializeFactory() {
			base.InitializeFactory();
			// Codes 58, 90 and 122 give ParsedThingRef3dRel here, not ParsedThingRef3d.
			AddProduct(58, typeof(ParsedThingRef3dRel), new ParsedThingRef3dRelCreator());
			AddProduct(90, typeof(ParsedThingRef3dRel), new ParsedThingRef3dRelCreator());
			AddProduct(122, typeof(ParsedThingRef3dRel), new ParsedThingRef3dRelCreator());
			AddProduct(59, typeof(ParsedThingArea3dRel), new ParsedThingArea3dRelCreator());
			AddProduct(91, typeof(ParsedThingArea3dRel), new ParsedThingArea3dRelCreator());
			AddProduct(123, typeof(ParsedThingArea3dRel), new ParsedThingArea3dRelCreator());
			AddProduct(6424, typeof(ParsedThingTableTemp), new ParsedThingTableTempCreator());
		}
	}
	#endregion
}
