/*
 * Commands that add, delete, clear and resize worksheet comments. Before a comment is added, its
 * cell reference is moved to the top-left cell of any merged range that holds it, and the existing
 * comments are checked against that adjusted position. Deletion removes the comment's VML shape
 * together with the comment, and resizing converts layout sizes to model units.
 */
using CYMENEX.Office;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Model {
	#region CommentReferenceValidator
	public static class CommentReferenceValidator {
		public static CellPosition GetValidCommentReference(CellPosition position, MergedCellCollection mergedCells) {
			// For example, C3 inside the merged range B2:D4 returns B2, and a cell outside any
			// merge is returned unchanged.
			CellRange mergedCellRange = mergedCells.GetMergedCellRange(position.Column, position.Row);
			if (mergedCellRange != null)
				return mergedCellRange.TopLeft;
			return position;
		}
	}
	#endregion
	#region AddWorksheetCommentCommand
	public class AddWorksheetCommentCommand : SpreadsheetModelCommand {
		private readonly Comment comment;
		public AddWorksheetCommentCommand(Worksheet worksheet, Comment comment) : base(worksheet) {
			Guard.ArgumentNotNull(comment, "comment");
			this.comment = comment;
		}
		protected internal override void ExecuteCore() {
			CellPosition position = CommentReferenceValidator.GetValidCommentReference(comment.Reference, Worksheet.MergedCells);
			this.Worksheet.Comments.CheckExistingComments(position);
			// The stored reference is rewritten only when the merge adjustment moved it.
			if (!position.EqualsPosition(comment.Reference))
				comment.SetReferenceCore(position);
			this.Worksheet.Comments.Add(comment);
		}
	}
	#endregion
	#region DeleteWorksheetCommentCommand
	public class DeleteWorksheetCommentCommand : SpreadsheetModelCommand {
		private readonly int index;
		public DeleteWorksheetCommentCommand(Worksheet worksheet, int index) : base(worksheet) {
			Guard.ArgumentNonNegative(index, "index");
			this.index = index;
		}
		protected internal override void ExecuteCore() {
			// The shape goes first while the comment is still at this index, since its ShapeId is
			// read through Comments[index]; after RemoveAt the same index would refer to the next
			// comment.
			this.Worksheet.VmlDrawing.Shapes.RemomeAt(this.Worksheet.Comments[index].ShapeId);
			this.Worksheet.Comments.RemoveAt(index);
		}
	}
	#endregion
	#region DeleteAllWorksheetCommentCommand
	public class DeleteAllWorksheetCommentCommand : SpreadsheetModelCommand {
		private readonly CommentCollection comments;
		public DeleteAllWorksheetCommentCommand(Worksheet worksheet, CommentCollection comments)
			: base(worksheet) {
			Guard.ArgumentNotNull(comments, "comments");
			this.comments = comments;
		}
		protected internal override void ExecuteCore() {
			// Clears whatever collection was passed to the constructor.
			this.comments.Clear();
		}
	}
	#endregion
	#region ResizeCommentCommand
	public class ResizeCommentCommand : SpreadsheetModelCommand {
		readonly Comment comment;
		readonly float modelWidth;
		readonly float modelHeight;
		/// <summary>
		/// The comment is fixed by index when the command is built, and the layout-unit width and
		/// height are converted to model units once here; zero passes the non-negative guards.
		/// </summary>
		public ResizeCommentCommand(Worksheet worksheet, int commentIndex, int width, int height)
			: base(worksheet) {
			Guard.ArgumentNonNegative(commentIndex, "commentIndex");
			Guard.ArgumentNonNegative(width, "width");
			Guard.ArgumentNonNegative(height, "height");
			this.comment = worksheet.Comments[commentIndex];
			DocumentModelUnitToLayoutUnitConverter converter = this.DocumentModel.ToDocumentLayoutUnitConverter;
			this.modelWidth = converter.ToModelUnits((float)width);
			this.modelHeight = converter.ToModelUnits((float)height);
		}
		protected internal override void ExecuteCore() {
			this.comment.Shape.ClientData.Anchor.SetIndependentSize(modelWidth, modelHeight);
		}
	}
	#endregion
}
