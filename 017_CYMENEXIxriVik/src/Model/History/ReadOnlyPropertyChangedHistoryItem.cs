/*
 * Marks a read-only property change in the history; undo and redo both do nothing, so replaying it
 * changes no document state.
 */
namespace CYMENEX.IxriVik.Model.History
{
    #region ReadOnlyPropertyChangedHistoryItem
    public class ReadOnlyPropertyChangedHistoryItem : RichEditHistoryItem
    {
        public ReadOnlyPropertyChangedHistoryItem(PieceTable pieceTable) : base(pieceTable) { }
        protected override void UndoCore()
        {
        }
        protected override void RedoCore()
        {
        }
    }
    #endregion
}
