/*
 * A settable property bag implementing IFloatingTableLocation, so a floating table's alignment,
 * anchors, offsets and wrap distances can be supplied directly. TablePositionCalculator reads the
 * align, anchor and position values from it and converts the positions to layout units.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Layout.Engine {
	public class ExplicitFloatingTableLocation : IFloatingTableLocation {
		public DocumentModel DocumentModel { get; set; }
		public TableRowAlignment TableAlignment { get; set; }
		public TableIndent TableIndent { get; set; }
		public TextWrapping TextWrapping { get; set; }
		public HorizontalAlignMode HorizontalAlign { get; set; }
		public HorizontalAnchorTypes HorizontalAnchor { get; set; }
		public VerticalAlignMode VerticalAlign { get; set; }
		public VerticalAnchorTypes VerticalAnchor { get; set; }
		public int TableHorizontalPosition { get; set; }
		public int TableVerticalPosition { get; set; }
		public int LeftDistance { get; set; }
		public int RightDistance { get; set; }
		public int TopDistance { get; set; }
		public int BottomDistance { get; set; }
	}
}
