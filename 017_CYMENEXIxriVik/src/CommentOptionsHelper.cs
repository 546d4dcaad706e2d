/*
 * Switches comment display for all authors or for one author inside a single BeginUpdate/EndUpdate
 * bracket on the document model. Both methods edit the VisibleAuthors list of the model's
 * annotation options in place and set the comment Visibility. EndUpdate sits in a finally block,
 * so it runs on a normal return or an exception.
 */
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using CYMENEX.IxriVik.Internal;

namespace CYMENEX.IxriVik {
	#region CommentOptionsHelper
	public static class CommentOptionsHelper {
		public static void ChangeShowAllAuthorsState(DocumentModel documentModel, bool showAllAuthors) {
			AnnotationOptions options = documentModel.AnnotationOptions;
			CommentOptions commentOptions = options.Comments;
			documentModel.BeginUpdate();
			try {
				options.ShowAllAuthors = showAllAuthors;
				if (showAllAuthors)
					commentOptions.Visibility = RichEditCommentVisibility.Visible;
				else
					commentOptions.Visibility = RichEditCommentVisibility.Hidden;
				// Returning here still runs the finally block, so EndUpdate is called, and hiding
				// all authors leaves the list empty.
				if (!options.ShowAllAuthors) {
					IList<string> list = options.VisibleAuthors;
					list.Clear();
					return;
				}
				List<string> authors = documentModel.GetAuthors();
				if (authors.Count > 0) {
					IList<string> list = options.VisibleAuthors;
					foreach (string author in authors) {
						if (!list.Contains(author))
							list.Add(author);
					}
				}
			} finally {
				documentModel.EndUpdate();
			}
		}
		public static void ChangeVisibleAuthorsState(DocumentModel documentModel, string author, bool isVisible) {
			AnnotationOptions options = documentModel.AnnotationOptions;
			CommentOptions commentOptions = options.Comments;
			documentModel.BeginUpdate();
			try {
				IList<string> list = options.VisibleAuthors;
				if (isVisible) {
					// Visibility is set while the model is unsubscribed from comment options, and
					// then the subscription is restored. An author who is already listed is not
					// added a second time.
					documentModel.UnsubscribeCommentOptions();
					commentOptions.Visibility = RichEditCommentVisibility.Visible;
					documentModel.SubscribeCommentOptions();
					if (!list.Contains(author))
						list.Add(author);
				} else {
					options.ShowAllAuthors = false;
					list.Remove(author);
				}
			} finally {
				documentModel.EndUpdate();
			}
		}
	}
	#endregion
}
