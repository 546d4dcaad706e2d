/*
 * Shared base for the create and reply commands. It holds the author's identity and the text, and
 * supplies a person id and a UTC creation time.
 */
using System;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Model {
	public abstract class CreateThreadedCommentCommandBase : SpreadsheetModelCommand {
		readonly string authorName;
		readonly string userId;
		readonly string providerId;
		readonly string text;
		protected CreateThreadedCommentCommandBase(Worksheet worksheet, string authorName, string userId, string providerId, string text)
			: base(worksheet) {
			Guard.ArgumentNotNull(authorName, nameof(authorName));
			this.authorName = authorName;
			this.userId = userId;
			this.providerId = providerId;
			this.text = text;
		}
		public string Text { get { return text; } }
		/// <summary>
		/// Resolves the id through the document's comment persons from the author name, user id and
		/// provider id.
		/// </summary>
		public Guid GetPersonId() {
			return DocumentModel.CommentPersons.GetPersonId(authorName, userId, providerId);
		}
		public DateTime GetCreated() {
			return DateTime.UtcNow;
		}
	}
}
