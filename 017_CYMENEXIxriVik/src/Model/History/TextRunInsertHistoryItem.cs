/*
 * Undo items that reshape runs in a piece table: splitting one text run in two, joining two
 * adjacent runs, and growing the last inserted run when text is appended to it. Split and join
 * mirror each other. One side creates a run for the text past an offset and shrinks the first run
 * to that offset, and the other removes the second run and adds its length to the first. Each side
 * then sends the matching structure notification and ApplyChanges call. The append item keeps
 * LastInsertedRunInfo and the insert item's NewLength in step with the run's length.
 */
using System.Diagnostics;

namespace CYMENEX.IxriVik.Model.History
{
    #region TextRunSplitHistoryItem
    public class TextRunSplitHistoryItem : TextRunBaseHistoryItem
    {
        #region Fields
        /// <summary>
        /// Holds the piece table's LastInsertedRunInfo as it stood at the end of the last redo;
        /// undo copies these values back.
        /// </summary>
        private readonly LastInsertedRunInfo lastInsertedRunInfo;
        /// <summary>
        /// Number of characters kept in the first run. For example, a 10-character run split at 4
        /// keeps 4 and gets a new 6-character run after it.
        /// </summary>
        int splitOffset = -1;
        #endregion       


        public TextRunSplitHistoryItem(PieceTable pieceTable)
            : base(pieceTable)
        {
            lastInsertedRunInfo = new LastInsertedRunInfo();
        }


        #region Properties
        public int SplitOffset { get { return splitOffset; } set { splitOffset = value; } }
        #endregion

        protected override void UndoCore()
        {
            TextRunCollection runs = this.PieceTable.Runs;
            TextRunBase firstRun = runs[this.RunIndex];
            TextRunBase secondRun = runs[this.RunIndex + 1];
            // Folds the second run's length back into the first before removing it; for example, 4
            // + 6 restores 10.
            firstRun.Length += secondRun.Length;
            runs.RemoveAt(this.RunIndex + 1);
            DocumentModelStructureChangedNotifier.NotifyRunJoined(PieceTable, PieceTable, ParagraphIndex, RunIndex, SplitOffset, secondRun.Length);
            this.PieceTable.ApplyChanges(DocumentModelChangeType.JoinRun, this.RunIndex, this.RunIndex);
            RestoreLastInsertedRunInfo();
        }

        protected override void RedoCore()
        {
            TextRunCollection runs = this.PieceTable.Runs;
            TextRun oldRun = (TextRun)runs[this.RunIndex];
            // The new run covers the tail. With StartIndex 100, Length 10 and offset 4, it starts
            // at 104 with length 6.
            TextRun newRun = (TextRun)oldRun.CreateRun(oldRun.Paragraph, oldRun.StartIndex + SplitOffset, oldRun.Length - SplitOffset);
            runs.Insert(this.RunIndex + 1, newRun);
            // Shortened only after the new run is built, because the new run's length is computed
            // from the original length.
            oldRun.Length = SplitOffset;
            newRun.InheritStyleAndFormattingFromCore(oldRun, false);
            // Revisions are copied from the old run only outside set-content mode. In that mode
            // the new run gets style and formatting only.
            if (!DocumentModel.DeferredChanges.IsSetContentMode)
                newRun.InheritRevisions(oldRun);

            DocumentModelStructureChangedNotifier.NotifyRunSplit(PieceTable, PieceTable, ParagraphIndex, RunIndex, SplitOffset);
            this.PieceTable.ApplyChanges(DocumentModelChangeType.SplitRun, this.RunIndex, this.RunIndex + 1);
            // Captured after ApplyChanges, so the saved info reflects the state at the end of the
            // split.
            SaveLastInsertedRunInfo();
            this.DocumentModel.ResetMerging();
        }
        void SaveLastInsertedRunInfo()
        {
            LastInsertedRunInfo info = this.PieceTable.LastInsertedRunInfo;
            lastInsertedRunInfo.HistoryItem = info.HistoryItem;
            lastInsertedRunInfo.LogPosition = info.LogPosition;
            lastInsertedRunInfo.Run = info.Run;
            lastInsertedRunInfo.RunIndex = info.RunIndex;
            lastInsertedRunInfo.PieceTable = info.PieceTable;
        }

        void RestoreLastInsertedRunInfo()
        {
            LastInsertedRunInfo info = this.PieceTable.LastInsertedRunInfo;
            info.HistoryItem = lastInsertedRunInfo.HistoryItem;
            info.LogPosition = lastInsertedRunInfo.LogPosition;
            info.Run = lastInsertedRunInfo.Run;
            info.RunIndex = lastInsertedRunInfo.RunIndex;
            info.PieceTable = lastInsertedRunInfo.PieceTable;
        }
    } 
    #endregion

    #region TextRunsJoinedHistoryItem

    public class TextRunsJoinedHistoryItem : TextRunBaseHistoryItem
    {
        #region Fields
        /// <summary>
        /// Set on redo to the first run's length before the join, and reused by undo to cut the run
        /// at the same point. It stays -1 until the first redo.
        /// </summary>
        int splitOffset = -1;
        #endregion 
    

        public TextRunsJoinedHistoryItem(PieceTable pieceTable)
            : base(pieceTable)
        {
        }

        protected override void UndoCore()
        {
            TextRunCollection runs = this.PieceTable.Runs;
            TextRun firstRun = (TextRun)runs[this.RunIndex];
            // The second run is rebuilt through TextRun.Create from the text past splitOffset,
            // then takes style and formatting from the first run. Revisions are not copied here,
            // unlike in the split item's redo.
            TextRun secondRun = TextRun.Create(firstRun.Paragraph, firstRun.StartIndex + splitOffset, firstRun.Length - splitOffset);
            runs.Insert(this.RunIndex + 1, secondRun);
            firstRun.Length = this.splitOffset;
            secondRun.InheritStyleAndFormattingFromCore(firstRun, false);
            DocumentModelStructureChangedNotifier.NotifyRunSplit(PieceTable, PieceTable, ParagraphIndex, RunIndex, this.splitOffset);
            this.PieceTable.ApplyChanges(DocumentModelChangeType.SplitRun, this.RunIndex, this.RunIndex + 1);
            this.DocumentModel.ResetMerging();
        }

        protected override void RedoCore()
        {
            TextRunCollection runs = this.PieceTable.Runs;
            TextRun firstRun = (TextRun)runs[this.RunIndex];
            TextRun secondRun = (TextRun)runs[this.RunIndex + 1];
            // Recorded before the length grows. For example, runs of 4 and 6 store 4 and leave a
            // single run of 10.
            this.splitOffset = firstRun.Length;
            runs.RemoveAt(this.RunIndex + 1);
            firstRun.Length += secondRun.Length;
            DocumentModelStructureChangedNotifier.NotifyRunJoined(PieceTable, PieceTable, ParagraphIndex, RunIndex, this.splitOffset, secondRun.Length);
            this.PieceTable.ApplyChanges(DocumentModelChangeType.JoinRun, this.RunIndex, this.RunIndex);
            this.DocumentModel.ResetMerging();
        }
    } 
    #endregion

    #region TextRunAppendTextHistoryItem
    public class TextRunAppendTextHistoryItem : TextRunBaseHistoryItem
    {
        #region Fields
        private int textLength;
        private DocumentLogPosition logPosition;
        /// <summary>
        /// The insert item whose run was extended; redo takes it from LastInsertedRunInfo and undo
        /// reuses it.
        /// </summary>
        private TextRunInsertedHistoryItem historyItem;
        #endregion

        #region Ctors
        public TextRunAppendTextHistoryItem(PieceTable pieceTable)
            : base(pieceTable)
        {
        }
        #endregion

        #region Properties
        public int TextLength { get { return textLength; } set { textLength = value; } }
        public DocumentLogPosition LogPosition { get { return logPosition; } set { logPosition = value; } }
        #endregion
        protected override void UndoCore()
        {
            LastInsertedRunInfo info = this.PieceTable.LastInsertedRunInfo;
            // Undo rebuilds LastInsertedRunInfo from this item's own fields rather than its
            // current contents, then shrinks the run and the insert item's NewLength by
            // TextLength.
            info.RunIndex = this.RunIndex;
            info.Run = (TextRun)this.PieceTable.Runs[this.RunIndex];
            info.HistoryItem = historyItem;
            info.LogPosition = LogPosition;
            info.Run.Length -= this.TextLength;
            info.HistoryItem.NewLength -= this.TextLength;
            this.DocumentModel.History.RaiseOperationCompleted();
            // The unmerge notification carries -TextLength, the negative of the length redo sends.
            DocumentModelStructureChangedNotifier.NotifyRunUnmerged(PieceTable, PieceTable, ParagraphIndex, RunIndex, -TextLength);
        }

        protected override void RedoCore()
        {
            LastInsertedRunInfo info = this.PieceTable.LastInsertedRunInfo;
            // Redo expects an earlier insert whose info still points at this same run. These
            // asserts check that in debug builds only.
            Debug.Assert(info != null);
            Debug.Assert(info.Run != null);
            Debug.Assert(info.HistoryItem != null);
            Debug.Assert(info.RunIndex == this.RunIndex);
            this.historyItem = info.HistoryItem;
            // Moves the stored log position past the appended text; for example, LogPosition 50
            // with TextLength 3 stores 53.
            info.LogPosition = this.LogPosition + TextLength;
            // The run and the insert item that created it both grow by TextLength, matching the
            // decrements in UndoCore.
            info.Run.Length += TextLength;
            info.HistoryItem.NewLength += TextLength;
            this.DocumentModel.History.RaiseOperationCompleted();
            DocumentModelStructureChangedNotifier.NotifyRunMerged(PieceTable, PieceTable, ParagraphIndex, RunIndex, TextLength);
        }
    } 
    #endregion
}
