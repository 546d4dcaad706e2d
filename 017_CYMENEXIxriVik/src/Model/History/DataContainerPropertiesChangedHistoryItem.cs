/*
 * Replays a change to the data container of one run, located by run index. The info object holds
 * the change and applies it in either direction to the run's DataContainer, skipping a null
 * container.
 */
using System;
using System.Diagnostics;
using CYMENEX.Utils;

namespace CYMENEX.IxriVik.Model.History {
    #region DataContainerPropertiesChangedHistoryItem
    public class DataContainerPropertiesChangedHistoryItem : RichEditHistoryItem {
        readonly RunIndex index;
        readonly IDataContainerPropertiesChangedInfo info;
        public DataContainerPropertiesChangedHistoryItem(PieceTable pieceTable, RunIndex index, IDataContainerPropertiesChangedInfo info)
            : base(pieceTable) {
            Guard.ArgumentNotNull(info, "info");
            Debug.Assert(index >= RunIndex.Zero);
            this.index = index;
            this.info = info;
        }
        public RunIndex Index { get { return index; } }
        protected override void UndoCore() {
            // A direct cast, so a run of any other type at Index throws InvalidCastException
            // instead of being skipped.
            DataContainerRun run = (DataContainerRun)this.PieceTable.Runs[Index];
            if (run.DataContainer != null)
                info.Undo(run.DataContainer);
        }
        protected override void RedoCore() {
            DataContainerRun run = (DataContainerRun)this.PieceTable.Runs[Index];
            if (run.DataContainer != null)
                info.Redo(run.DataContainer);
        }
    }
    #endregion
}
