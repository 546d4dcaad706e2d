/*
 * Holds the settable placement of a floating table and the document model it refers to: alignment,
 * indent, text wrapping, horizontal and vertical align modes and anchors, and explicit positions.
 */
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Layout.Engine {
	#region IFloatingTableLocation
	public interface IFloatingTableLocation {
		DocumentModel DocumentModel { get; set; }
		TableRowAlignment TableAlignment { get; set; }
		TableIndent TableIndent { get; set; }
		TextWrapping TextWrapping { get; set; }
		HorizontalAlignMode HorizontalAlign { get; set; }
		HorizontalAnchorTypes HorizontalAnchor { get; set; }
		VerticalAlignMode VerticalAlign { get; set; }
		VerticalAnchorTypes VerticalAnchor { get; set; }
		int TableHorizontalPosition { get; set; }
		int TableVerticalPosition { get; set; }
	}
	#endregion
}
