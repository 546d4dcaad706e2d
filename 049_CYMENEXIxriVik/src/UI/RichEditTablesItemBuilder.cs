/*
 * Builds the tables bar. PopulateItems appends one new InsertTableItem to the list it is given.
 */
namespace CYMENEX.IxriVik.UI {
	#region RichEditTablesItemBuilder
	public class RichEditTablesItemBuilder : XtraBars.Commands.CommandBasedBarItemBuilder {
		public override void PopulateItems(System.Collections.Generic.List<XtraBars.BarItem> items, XtraBars.Commands.BarCreationContextBase creationContext) {
			items.Add(new InsertTableItem());
		}
	}
	#endregion
}
