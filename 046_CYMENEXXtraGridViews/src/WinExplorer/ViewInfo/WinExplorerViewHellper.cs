/*
 * Declares three small enums for WinExplorer view info: a drag position (none, before or after),
 * the kinds of hit-test results, and where an item's description is placed.
 */
using CYMENEX.XtraGrid.Views.WinExplorer.Handler;
using CYMENEX.XtraEditors.Controls;
using System.Windows.Forms;
using CYMENEX.XtraGrid.Columns;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.Drawing;
using CYMENEX.Utils;
using CYMENEX.XtraPrinting;
using Drawing2D = System.Drawing.Drawing2D;
using CYMENEX.XtraEditors.Filtering.Templates;

namespace CYMENEX.XtraGrid.Views.WinExplorer.ViewInfo {
    public enum WinExplorerViewDragPosition {
		None,
		Before,
		After
	}
	/// <summary>
	/// Each member takes its value from its place in the list, so inserting one shifts later
	/// values.
	/// </summary>
	public enum WinExplorerViewHitTest {
		None, Group, GroupCaption, GroupCaptionButton, GroupCaptionCheckBox, Item, ItemCheck, ItemText, ItemImage, ItemDescription
	}
    public enum DescriptionLocation { BelowText, Right }
}
