/*
 * Holds what a hit test found in a document layout: the pane, logical and physical points, any
 * header, group, picture or comment box, and the cell.
 */
#region #1
namespace CYMENEX.SyvoRia.Layout {
	#region #2
	using System.Drawing;
	using Model;
	#endregion #2
	public class SpreadsheetHitTestResult {
		public SpreadsheetHitTestResult(IDocumentLayout documentLayout) {
			this.DocumentLayout = documentLayout;
			// Starts with an invalid cell and level None until a hit test fills these fields in.
			CellPosition = CellPosition.InvalidValue;
			DetailsLevel = DocumentLayoutDetailsLevel.None;
		}
		public IDocumentLayout DocumentLayout { get; }
		public IDocumentLayoutPane Pane { get; set; }
		public Point LogicalPoint { get; set; }
		public Point PhysicalPoint { get; set; }
		public HeaderTextBox HeaderBox { get; set; }
		public OutlineLevelBox GroupBox { get; set; }
		public DocumentLayoutDetailsLevel DetailsLevel { get; set; }
		public DrawingBox PictureBox { get; set; }
		public CommentBox CommentBox { get; set; }
		public CellPosition CellPosition { get; set; }
		public bool IsValid(DocumentLayoutDetailsLevel detailsLevel) {
			// Valid when the requested level's integer value is at most that of the level reached.
			return (int)detailsLevel <= (int)DetailsLevel;
		}
	}
}
#endregion #1
