/*
 * Records a change of one run's character style index so undo and redo can switch between the two
 * values. Both directions look up the run at the stored RunIndex and call
 * SetCharacterStyleIndexCore, so the run must still sit at that index whenever the item is
 * replayed.
 */
namespace CYMENEX.IxriVik.Model.History {
    #region ChangeCharacterStyleIndexHistoryItem
    public class ChangeCharacterStyleIndexHistoryItem : RichEditHistoryItem {
        #region Fields
        readonly int oldIndex;
        readonly int newIndex;
        readonly RunIndex runIndex;
        #endregion
        public ChangeCharacterStyleIndexHistoryItem(PieceTable pieceTable, RunIndex runIndex, int oldStyleIndex, int newStyleIndex)
            : base(pieceTable) {
            oldIndex = oldStyleIndex;
            newIndex = newStyleIndex;
            this.runIndex = runIndex;
        }
        #region Properties
        public int OldIndex { get { return oldIndex; } }
        public int NewIndex { get { return newIndex; } }
        public RunIndex RunIndex { get { return runIndex; } }
        /// <summary>
        /// Looked up on each access, so it returns whatever run currently occupies RunIndex.
        /// </summary>
        internal TextRunBase Run { get { return PieceTable.Runs[RunIndex]; } }
        #endregion
        protected override void UndoCore() {
            this.PieceTable.Runs[this.RunIndex].SetCharacterStyleIndexCore(OldIndex);
        }

        protected override void RedoCore() {
            this.PieceTable.Runs[this.RunIndex].SetCharacterStyleIndexCore(NewIndex);
        }
    }
    #endregion
}
