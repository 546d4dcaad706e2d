/*
 * Creates a threaded comment at a cell once it is checked that the cell holds neither kind of
 * comment. It registers the comment with the worksheet, returns it as the result, and then creates
 * an ordinary comment linked to it.
 */
using System;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Model {
	public class CreateThreadedCommentCommand : CreateThreadedCommentCommandBase {
		readonly CellPosition position;
		public CreateThreadedCommentCommand(Worksheet worksheet, CellPosition position, string authorName, string userId, string providerId, string text)
			: base(worksheet, authorName, userId, providerId, text) {
			// The requested cell is swapped for a valid comment position that takes the sheet's
			// merged cells into account, before the command runs.
			this.position = CommentReferenceValidator.GetValidCommentReference(position, Worksheet.MergedCells);
		}
		protected internal override void ExecuteCore() {
			Worksheet.ThreadedComments.CheckExistingThreadedComments(position);
			Worksheet.Comments.CheckExistingComments(position);
			Guid personId = GetPersonId();
			DateTime timestamp = GetCreated();
			Guid threadId = Guid.NewGuid();
			ThreadedComment threadedComment = new ThreadedComment(Worksheet, position, timestamp, personId, threadId);
			threadedComment.Text = Text;
			Worksheet.ThreadedComments.Add(threadedComment);
			Result = threadedComment;
			Worksheet.CreateCommentLinkedWithThreadedComment(threadedComment);
		}
	}
}
