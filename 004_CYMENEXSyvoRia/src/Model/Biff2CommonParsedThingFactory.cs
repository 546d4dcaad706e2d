/*
 * Extends the common factory's code-to-type table with sheet, end-sheet and FuncCE entries, added
 * after the base registrations.
 */
namespace CYMENEX.SyvoRia.Model {
	#region Biff2CommonParsedThingFactory
	public class Biff2CommonParsedThingFactory : CommonParsedThingFactory {
		protected override void InitializeFactory() {
			base.InitializeFactory();
			AddProduct(26, typeof(ParsedThingSheet), new ParsedThingSheetCreator());
			AddProduct(27, typeof(ParsedThingEndSheet), new ParsedThingEndSheetCreator());
			// Three codes share one product type, each given its own creator instance.
			AddProduct(56, typeof(ParsedThingFuncCE), new ParsedThingFuncCECreator());
			AddProduct(88, typeof(ParsedThingFuncCE), new ParsedThingFuncCECreator());
			AddProduct(120, typeof(ParsedThingFuncCE), new ParsedThingFuncCECreator());
		}
	}
	#endregion
}
