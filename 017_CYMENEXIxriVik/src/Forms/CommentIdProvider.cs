/*
 * Gives each comment a stable integer id, cached in a dictionary; Initialize seeds ids from a
 * collection's order and GetCommentId numbers unseen comments from a shared counter.
 */
using System.Collections.Generic;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Forms {
    #region CommentIdProvider
    public class CommentIdProvider {
        readonly Dictionary<Comment, int> commentsId;
        int nextId;

        public CommentIdProvider() {
            this.commentsId = new Dictionary<Comment, int>();
        }
        internal Dictionary<Comment, int> CommentsId { get { return commentsId; } }
        internal int Id { get { return nextId; } set { nextId = value; } }
        /// <summary>
        /// Unseen comments take nextId and the counter advances; after Initialize with 3 comments,
        /// the first new one gets 3.
        /// </summary>
        public int GetCommentId(Comment comment) {
            int id;
            if (CommentsId.TryGetValue(comment, out id))
                return id;
            this.CommentsId.Add(comment, nextId);
            this.nextId++;
            return this.nextId - 1;
        }
        public void Initialize(CommentCollection comments) {
            this.commentsId.Clear();
            int count = comments.Count;
            // A comment that appears twice in the collection makes Add throw.
            for (int i = 0; i < count; i++)
                this.commentsId.Add(comments[i], i);
            this.nextId = count;
        }
    }
    #endregion
}
