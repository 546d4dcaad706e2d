/*
 * Creates a target threaded comment from a source one at a cell.
 */
namespace CYMENEX.SyvoRia.Model.CopyOperation {
	public interface IRangeCopyThreadedCommentPart {
		void CreateTargetThreadedComment(ThreadedComment sourceThreadedComment, CellPosition targetPosition);
	}
}
