/*
 * Handler delegates for items-view customizing, HTML element mouse events and template queries,
 * plus the items-view layout kinds.
 */
namespace CYMENEX.XtraGrid.Views.Items {
    using CYMENEX.Data;

	public delegate void CustomizeItemEventHandler(object sender, CustomizeItemArgs e);
	public delegate void ItemsViewHtmlElementMouseEventHandler(object sender, ItemsViewHtmlElementMouseEventArgs e);
	public enum ItemsViewLayoutType { Default, Stack, Flow, Table }
	public delegate void QueryItemTemplateEventHandler(object sender, QueryItemTemplateEventArgs e);
}
