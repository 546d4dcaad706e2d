/*
 * Builds a standalone code-to-type table from ParsedThingFactoryBase rather than
 * CommonParsedThingFactory, so it repeats the Ref3d and Area3d entries itself. Each product is
 * registered under three codes that are 32 apart, such as 62, 94 and 126. Every registration
 * supplies its own creator instance.
 */
namespace CYMENEX.SyvoRia.Model {
	#region ModelCommonParsedThingFactory
	public class ModelCommonParsedThingFactory : ParsedThingFactoryBase {
		protected override void InitializeFactory() {
			base.InitializeFactory();
			// Same codes and types as CommonParsedThingFactory, but without its TableTemp entry.
			AddProduct(58, typeof(ParsedThingRef3d), new ParsedThingRef3dCreator());
			AddProduct(90, typeof(ParsedThingRef3d), new ParsedThingRef3dCreator());
			AddProduct(122, typeof(ParsedThingRef3d), new ParsedThingRef3dCreator());
			AddProduct(59, typeof(ParsedThingArea3d), new ParsedThingArea3dCreator());
			AddProduct(91, typeof(ParsedThingArea3d), new ParsedThingArea3dCreator());
			AddProduct(123, typeof(ParsedThingArea3d), new ParsedThingArea3dCreator());
			// The Rel variants use their own codes here, 62 and 63 upward. The name factory puts
			// them on 58 and 59 instead.
			AddProduct(62, typeof(ParsedThingRef3dRel), new ParsedThingRef3dRelCreator());
			AddProduct(94, typeof(ParsedThingRef3dRel), new ParsedThingRef3dRelCreator());
			AddProduct(126, typeof(ParsedThingRef3dRel), new ParsedThingRef3dRelCreator());
			AddProduct(63, typeof(ParsedThingArea3dRel), new ParsedThingArea3dRelCreator());
			AddProduct(95, typeof(ParsedThingArea3dRel), new ParsedThingArea3dRelCreator());
			AddProduct(127, typeof(ParsedThingArea3dRel), new ParsedThingArea3dRelCreator());
			// Table and table-extension tokens use the groups starting at 49 and 50.
			AddProduct(49, typeof(ParsedThingTable), new ParsedThingTableCreator());
			AddProduct(81, typeof(ParsedThingTable), new ParsedThingTableCreator());
			AddProduct(113, typeof(ParsedThingTable), new ParsedThingTableCreator());
			AddProduct(50, typeof(ParsedThingTableExt), new ParsedThingTableExtCreator());
			AddProduct(82, typeof(ParsedThingTableExt), new ParsedThingTableExtCreator());
			AddProduct(114, typeof(ParsedThingTableExt), new ParsedThingTableExtCreator());
			// Unknown-function tokens and their Ext form take the groups starting at 51 and 52.
			AddProduct(51, typeof(ParsedThingUnknownFunc), new ParsedThingUnknownFuncCreator());
			AddProduct(83, typeof(ParsedThingUnknownFunc), new ParsedThingUnknownFuncCreator());
			AddProduct(115, typeof(ParsedThingUnknownFunc), new ParsedThingUnknownFuncCreator());
			AddProduct(52, typeof(ParsedThingUnknownFuncExt), new ParsedThingUnknownFuncExtCreator());
			AddProduct(84, typeof(ParsedThingUnknownFuncExt), new ParsedThingUnknownFuncExtCreator());
			AddProduct(116, typeof(ParsedThingUnknownFuncExt), new ParsedThingUnknownFuncExtCreator());
			// Add-in and custom function tokens finish the table with the groups starting at 53
			// and 54.
			AddProduct(53, typeof(ParsedThingAddinFunc), new ParsedThingAddinFuncCreator());
			AddProduct(85, typeof(ParsedThingAddinFunc), new ParsedThingAddinFuncCreator());
			AddProduct(117, typeof(ParsedThingAddinFunc), new ParsedThingAddinFuncCreator());
			AddProduct(54, typeof(ParsedThingCustomFunc), new ParsedThingCustomFuncCreator());
			AddProduct(86, typeof(ParsedThingCustomFunc), new ParsedThingCustomFuncCreator());
			AddProduct(118, typeof(ParsedThingCustomFunc), new ParsedThingCustomFuncCreator());
		}
	}
	#endregion
}
