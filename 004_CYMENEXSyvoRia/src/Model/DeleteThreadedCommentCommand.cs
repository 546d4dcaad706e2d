/*
 * Removes the threaded comment at an index, together with any ordinary comment at the same cell.
 */
using System;
using CYMENEX.Office.CommandModel;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Model {
	public class DeleteThreadedCommentCommand : SpreadsheetModelCommand {
		readonly int index;
		public DeleteThreadedCommentCommand(Worksheet worksheet, int index)
			: base(worksheet) {
			Guard.ArgumentNonNegative(index, "index");
			this.index = index;
		}
		protected internal override void ExecuteCore() {
			// The position is read before the removal because the linked comment is found by cell.
			CellPosition pos = Worksheet.ThreadedComments[index].Position;
			Comment comment = Worksheet.GetComment(pos);
			if (comment != null) {
				int idx = Worksheet.Comments.IndexOf(comment);
				Worksheet.RemoveCommentAtCore(idx);
			}
			Worksheet.ThreadedComments.RemoveAt(index);
		}
	}
}
