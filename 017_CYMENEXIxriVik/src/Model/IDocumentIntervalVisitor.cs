/*
 * Declares a visitor over interval kinds: bookmarks, range permissions, comments and both
 * move-revision bookmark types.
 */
namespace CYMENEX.IxriVik.Model {
	#region IDocumentIntervalVisitor
	public interface IDocumentIntervalVisitor {
		void Visit(Bookmark bookmark);
		void Visit(RangePermission rangePermission);
		void Visit(Comment comment);
		void Visit(MoveFromRevisionBookmark moveFromRevisionBookmark);
		void Visit(MoveToRevisionBookmark moveToRevisionBookmark);
	}
	#endregion
}
