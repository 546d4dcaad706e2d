/*
 * Appends a reply to an existing threaded comment and returns the new reply as the result. It then
 * refreshes the worksheet's compatibility comment text for that thread.
 */
using System;
using System.Linq;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Model {
	public class ReplyThreadedCommentCommand : CreateThreadedCommentCommandBase {
		readonly ThreadedComment threadedComment;
		public ReplyThreadedCommentCommand(Worksheet worksheet, ThreadedComment threadedComment, string authorName, string userId, string providerId, string text)
			: base(worksheet, authorName, userId, providerId, text) {
			Guard.ArgumentNotNull(threadedComment, nameof(threadedComment));
			this.threadedComment = threadedComment;
		}
		protected internal override void ExecuteCore() {
			Guid personId = GetPersonId();
			DateTime timestamp = GetCreated();
			threadedComment.AddReply(timestamp, personId, Text);
			// The result is the last entry of Replies, read after AddReply has added the new
			// reply.
			Result = threadedComment.Replies.Last();
			Worksheet.UpdateCompatibilityCommentText(threadedComment);
		}
	}
}
