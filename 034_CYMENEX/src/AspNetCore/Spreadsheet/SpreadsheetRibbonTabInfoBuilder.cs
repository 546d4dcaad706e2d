/*
 * Builds a single spreadsheet ribbon tab; its override creates a
 * SpreadsheetRibbonItemCollectionBuilder bound to the Items collection of the wrapped tab info.
 */
namespace CYMENEX.AspNetCore.Spreadsheet {
	using CYMENEX.AspNetCore.Office;
	using CYMENEX.AspNetCore.Office.Internal;
	public class SpreadsheetRibbonTabInfoBuilder : RibbonTabInfoBuilder<SpreadsheetRibbonTabInfoBuilder, SpreadsheetRibbonItemCollectionBuilder> {
		protected internal SpreadsheetRibbonTabInfoBuilder(RibbonTabInfo info) : base(info) { }
        protected override SpreadsheetRibbonItemCollectionBuilder CreateRibbonItemsCollectionBuilder() {
			return new SpreadsheetRibbonItemCollectionBuilder(Info.Items);
        }
	}
}
