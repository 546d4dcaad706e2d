/*
 * A selection item for a floating object's anchor. Callers set AnchorBounds, Update rotates it
 * when the row has cell view info, and hit testing only checks whether the point falls inside it.
 */
namespace CYMENEX.IxriVik.Layout {
	using System.Drawing;
	using CYMENEX.IxriVik.Export;
	using CYMENEX.IxriVik.Model;

	public class FloatingObjectAnchorSelectionLayout : RectangularObjectSelectionLayoutBase {
		Rectangle anchorBounds;
		readonly TableLayout.TableCellViewInfo tableCellViewInfo;
		public FloatingObjectAnchorSelectionLayout(RichEditView view, Page page, Row row, Box box, DocumentLogPosition start, PieceTable pieceTable) : base(view, page, box, start, pieceTable) {
			// The cell info is captured once at construction, and null leaves the anchor bounds
			// unrotated in Update.
			tableCellViewInfo = row.GetCellViewInfo();
		}
		public Rectangle AnchorBounds { get { return anchorBounds; } set { anchorBounds = value; } }
		#region ISelectionLayoutItem members
		public override void Draw(ISelectionPainter selectionPainter) {
			selectionPainter.Draw(this);
		}
		public override bool Update() {
			if(tableCellViewInfo != null)
				anchorBounds = tableCellViewInfo.RotateBoundsInVerticalCell(anchorBounds);
			return true;
		}
		#endregion
		public override bool HitTest(DocumentLogPosition logPosition, Point logicalPoint) { 
			// The log position is ignored, so only the anchor rectangle decides a hit.
			return AnchorBounds.Contains(logicalPoint);
		}
	}
}
