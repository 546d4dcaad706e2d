/*
 * Renders a threaded comment as plain text: a fixed header and notice, then the comment text and
 * each reply's text, each under its own tag.
 */
using System.Text;

namespace CYMENEX.SyvoRia.Model {
	public static class CompatibilityCommentTextCreator {
		public static string Create(ThreadedComment threadedComment) {
			var builder = new StringBuilder();
			builder.AppendLine("[Threaded comment]");
			builder.AppendLine();
			builder.AppendLine("Your version of Excel allows you to read this threaded comment; however, any edits to it will get removed if the file is opened in a newer version of Excel. Learn more: https://go.microsoft.com/fwlink/?linkid=870924");
			AddText(builder, "Commet:", threadedComment.Text);
			if(threadedComment.HasReplies) {
				foreach (var reply in threadedComment.Replies)
					AddText(builder, "Reply:", reply.Text);
			}
			return builder.ToString();
		}
		/// <summary>
		/// Adds a blank line and the tag line, then the text indented four spaces with no trailing
		/// newline; the next entry's leading blank line supplies the break.
		/// </summary>
		static void AddText(StringBuilder sb, string tag, string text) {
			sb.AppendLine();
			sb.AppendLine(tag);
			sb.Append("    ");
			sb.Append(text);
		}
	}
}
