namespace CYMENEX.SyvoRia.Model.CopyOperation {
	/// <summary>
	/// Comment steps: move an existing comment, retrieve source comment info, or create a target
	/// comment at a cell.
	/// </summary>
	public interface IRangeCopyCommentPart {
		void MoveComment(Comment sourceComment, CellPosition targetCommentPosition);
		void RetrieveSourceComment(CommentCopyInfo commentInfo);
		void CreateTargetComment(CommentCopyInfo sourceComment, CellPosition targetCommentPosition);
	}
}
