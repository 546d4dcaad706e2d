/*
 * Records a move of a threaded comment from one cell position to another. Redo and undo apply the
 * new or old position through ChangePositionWithoutHistory, and the base receives the comment's
 * worksheet and both positions.
 */
using CYMENEX.SyvoRia.DocumentFormats.Sdm.Export;

namespace CYMENEX.SyvoRia.Model.History
{
    public class ThreadedCommentPositionChangedHistoryItem : SpreadsheetCellPositionHistoryItem
    {
        readonly ThreadedComment threadedComment;

        public ThreadedCommentPositionChangedHistoryItem(ThreadedComment threadedComment, CellPosition oldPosition, CellPosition newPosition)
            : base(threadedComment.Worksheet, oldPosition, newPosition)
        {
            this.threadedComment = threadedComment;
        }
        protected override void RedoCore()
        {
            this.threadedComment.ChangePositionWithoutHistory(NewValue);
        }

        protected override void UndoCore()
        {
            this.threadedComment.ChangePositionWithoutHistory(OldValue);
        }

        public override object GetTargetObject()
        {
            return threadedComment;
        }
    }
}
