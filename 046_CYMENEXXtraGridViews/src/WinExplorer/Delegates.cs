/*
 * Handler delegates for the WinExplorer view: item customizing and templates, context buttons,
 * custom drawing of items and group items, drag, HTML elements, and item clicks, double-clicks and
 * key presses.
 */
namespace CYMENEX.XtraGrid.Views.WinExplorer {
	public delegate void CustomizeWinExplorerViewItemEventHandler(object sender, CustomizeWinExplorerViewItemArgs e);
	public delegate void QueryWinExplorerViewItemTemplateEventHandler(object sender, QueryWinExplorerViewItemTemplateEventArgs e);
	/// <summary>
	/// Context-button handlers: one customizes a button and one supplies its tooltip.
	/// </summary>
	public delegate void WinExplorerViewContextButtonCustomizeEventHandler(object sender, WinExplorerViewContextButtonCustomizeEventArgs e);
	public delegate void WinExplorerViewContextButtonToolTipEventHandler(object sender, WinExplorerViewContextButtonToolTipEventArgs e);
	public delegate void WinExplorerViewCustomDrawGroupItemEventHandler(object sender, WinExplorerViewCustomDrawGroupItemEventArgs e);
	public delegate void WinExplorerViewCustomDrawItemEventHandler(object sender, WinExplorerViewCustomDrawItemEventArgs e);
	public delegate void WinExplorerViewDragEventHandler(object sender, WinExplorerViewDragEventArgs e);
	/// <summary>
	/// HTML element events have a plain variant and a handled variant, with separate args types.
	/// </summary>
	public delegate void WinExplorerViewHtmlElementEventHandler(object sender, WinExplorerViewHtmlElementEventArgs e);
	public delegate void WinExplorerViewHtmlElementHandledEventHandler(object sender, WinExplorerViewHtmlElementHandledEventArgs e);
	public delegate void WinExplorerViewItemClickEventHandler(object sender, WinExplorerViewItemClickEventArgs e);
	public delegate void WinExplorerViewItemDoubleClickEventHandler(object sender, WinExplorerViewItemDoubleClickEventArgs e);
	/// <summary>
	/// The key-down handler takes WinExplorerViewItemKeyEventArgs, not an args type specific to key
	/// down.
	/// </summary>
	public delegate void WinExplorerViewItemKeyDownEventHandler(object sender, WinExplorerViewItemKeyEventArgs e);
}
