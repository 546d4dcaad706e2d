/*
 * Keeps each comment's Index equal to its position in the comment collection, ordered by a comment
 * interval comparer. Supplies a command strategy that substitutes a comment-specific delete
 * command. CommentsHelper removes the direct replies of a top-level comment from the main piece
 * table.
 */
namespace CYMENEX.IxriVik.Model
{
    using CYMENEX.IxriVik.Commands;

    #region RichEditCommentCommandsCreationStrategy
    public class RichEditCommentCommandsCreationStrategy : RichEditCommandsCreationStrategy
    {
        public override DeleteCoreCommand CreateDeleteCoreCommand(IRichEditControl control)
        {
            return new CommentDeleteCoreCommand(control);
        }
    }
    #endregion
}

namespace CYMENEX.IxriVik.Model
{
    #region CommentCollection
    public class CommentCollection : BookmarkBaseCollection<Comment>
    {
        public CommentCollection(PieceTable pieceTable) : base(pieceTable) { }

        protected override void OnDocumentIntervalInserted(int index)
        {
            // Count already includes the new comment: inserting at 2 into four comments gives it
            // Index 2 and raises the Index of positions 3 and 4 by one.
            this[index].Index = index;
            for (int i = index + 1; i < base.Count; ++i)
                this[i].Index++;

            base.OnDocumentIntervalInserted(index);
        }
        protected override void OnDocumentIntervalRemoved(int index)
        {
            // After removal the comments from index onward have shifted down one slot, so each
            // Index drops by one.
            for (int i = index; i < base.Count; ++i)
                this[i].Index--;
            base.OnDocumentIntervalRemoved(index);
        }
        protected override System.Collections.Generic.IComparer<Comment> CreateDocumentIntervalComparer()
        {
            return new CommentIntervalComparer<Comment>();
        }
    }
    #endregion

    class CommentsHelper
    {
        readonly PieceTable mainPieceTable;
        protected internal CommentsHelper(PieceTable mainPieceTable)
        {
            this.mainPieceTable = mainPieceTable;
        }
        protected internal void DeleteNestedComments(Comment comment)
        {
            // Only a top-level comment has its replies deleted; calling this for a reply does
            // nothing.
            if (comment.ParentComment == null)
            {
                System.Collections.Generic.List<Comment> commentsNeededToRemove = CreateListNestedComments(comment);
                // Deletes from last to first so that, if a deletion renumbers later comments, the
                // Index values of the ones still waiting stay correct.
                for (int i = commentsNeededToRemove.Count - 1; i >= 0; i--)
                    mainPieceTable.DeleteComment(commentsNeededToRemove[i].Index);
            }
        }

        /// <summary>
        /// Scans every comment and collects only direct children, in collection order; the list is
        /// empty when there are none.
        /// </summary>
        protected System.Collections.Generic.List<Comment> CreateListNestedComments(Comment currentComment)
        {
            System.Collections.Generic.List<Comment> commentsNeededToRemove = new System.Collections.Generic.List<Comment>();
            CommentCollection comments = mainPieceTable.Comments;
            int count = comments.Count;
            for (int i = 0; i < count; i++)
            {
                Comment info = comments[i];
                if (info.ParentComment == currentComment)
                    commentsNeededToRemove.Add(info);
            }
            return commentsNeededToRemove;
        }
    }
}
