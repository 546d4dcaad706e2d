/*
 * Fills a bar's item list for header and footer editing. PopulateItems appends four new items in
 * this order: header, footer, page number and page count.
 */
namespace CYMENEX.IxriVik.UI {
	#region RichEditHeaderFooterItemBuilder
	public class RichEditHeaderFooterItemBuilder : XtraBars.Commands.CommandBasedBarItemBuilder {
		public override void PopulateItems(System.Collections.Generic.List<XtraBars.BarItem> items, XtraBars.Commands.BarCreationContextBase creationContext) {
			items.Add(new EditPageHeaderItem());
			items.Add(new EditPageFooterItem());
			items.Add(new InsertPageNumberItem());
			items.Add(new InsertPageCountItem());
		}
	}
	#endregion
}
