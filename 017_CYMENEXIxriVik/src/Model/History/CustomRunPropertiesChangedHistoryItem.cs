/*
 * Replays a change to the custom object held by one custom run, found by its run index in the
 * piece table. The change itself lives in the info object, whose Undo and Redo receive the run's
 * CustomRunObject. When that object is null, nothing is applied in either direction.
 */
using CYMENEX.Utils;
using System.Diagnostics;

namespace CYMENEX.IxriVik.Model.History {
    #region CustomRunPropertiesChangedHistoryItem
    public class CustomRunPropertiesChangedHistoryItem : RichEditHistoryItem {
        readonly RunIndex index;
        readonly ICustomRunPropertiesChangedInfo info;
        public CustomRunPropertiesChangedHistoryItem(PieceTable pieceTable, RunIndex index, ICustomRunPropertiesChangedInfo info)
            : base(pieceTable) {
            Guard.ArgumentNotNull(info, "info");
            // The index is checked only in debug builds; release builds accept any value here.
            Debug.Assert(index >= RunIndex.Zero);
            this.index = index;
            this.info = info;
        }
        public RunIndex Index { get { return index; } }
        protected override void UndoCore() {
            CustomRun run = this.PieceTable.Runs[Index] as CustomRun;
            Debug.Assert(run != null);
            if (run.CustomRunObject != null)
                info.Undo(run.CustomRunObject);
        }
        protected override void RedoCore() {
            CustomRun run = this.PieceTable.Runs[Index] as CustomRun;
            Debug.Assert(run != null);
            if (run.CustomRunObject != null)
                info.Redo(run.CustomRunObject);
        }
    }
    #endregion
}
