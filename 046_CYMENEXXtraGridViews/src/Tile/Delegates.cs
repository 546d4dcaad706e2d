/*
 * Handler delegates for tile-view events: group footer and header context buttons, item drag and
 * drop, context buttons, item height and template, HTML element mouse events, item clicks and item
 * customizing.
 */
namespace CYMENEX.XtraGrid.Views.Tile {
	using System.Drawing.Design;

	/// <summary>
	/// Group-level handlers: footer button clicks, and header context button clicks, customizing
	/// and tooltips.
	/// </summary>
	public delegate void GroupFooterButtonClickEventHandler(object sender, GroupFooterButtonClickEventArgs e);
	public delegate void GroupHeaderContextButtonClickEventHandler(object sender, GroupHeaderContextButtonClickEventArgs e);
	public delegate void GroupHeaderContextButtonCustomizeEventHandler(object sender, GroupHeaderContextButtonCustomizeEventArgs e);
	public delegate void GroupHeaderContextButtonToolTipEventHandler(object sender, GroupHeaderContextButtonToolTipEventArgs e);
	/// <summary>
	/// Drag and drop come as a before-drag and before-drop pair plus plain drag and drop. The
	/// delegate names carry a TileView prefix that their args types lack.
	/// </summary>
	public delegate void TileViewBeforeItemDragEventHandler(object sender, BeforeItemDragEventArgs e);
	public delegate void TileViewBeforeItemDropEventHandler(object sender, BeforeItemDropEventArgs e);
	public delegate void TileViewContextButtonCustomizeEventHandler(object sender, TileViewContextButtonCustomizeEventArgs e);
	public delegate void TileViewContextButtonToolTipEventHandler(object sender, TileViewContextButtonToolTipEventArgs e);
	public delegate void TileViewCustomItemHeightEventHandler(object sender, TileViewCustomItemHeightEventArgs e);
	public delegate void TileViewCustomItemTemplateEventHandler(object sender, TileViewCustomItemTemplateEventArgs e);
	/// <summary>
	/// Two HTML element mouse handlers, one of them taking a handled-variant args type.
	/// </summary>
	public delegate void TileViewHtmlElementHandledMouseEventHandler(object sender, TileViewHtmlElementHandledMouseEventArgs e);
	public delegate void TileViewHtmlElementMouseEventHandler(object sender, TileViewHtmlElementMouseEventArgs e);
	public delegate void TileViewItemClickEventHandler(object sender, TileViewItemClickEventArgs e);
	public delegate void TileViewItemCustomizeEventHandler(object sender, TileViewItemCustomizeEventArgs e);
	public delegate void TileViewItemDragEventHandler(object sender, ItemDragEventArgs e);
	public delegate void TileViewItemDropEventHandler(object sender, ItemDropEventArgs e);
}
