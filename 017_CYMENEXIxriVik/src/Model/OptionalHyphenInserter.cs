/*
 * Inserts an optional hyphen as a run one character long. PerformInsert points the run at the last
 * text-buffer index and records it with an OptionalHyphenRunInsertedHistoryItem. The item is added
 * to the document history and then executed. Merging with neighbouring input is refused.
 */
using CYMENEX.Office.Utils;

namespace CYMENEX.IxriVik.Model
{
    #region OptionalHyphenInserter
    public class OptionalHyphenInserter : ObjectInserter
    {
        public OptionalHyphenInserter(PieceTable pieceTable)
            : base(pieceTable)
        {
            TextLength = 1;
        }
        /// <summary>
        /// Returns false for every position, so Merge throws an internal exception if reached.
        /// </summary>
        public override bool CanMerge(DocumentLogPosition logPosition)
        {
            return false;
        }
        public override void Merge(DocumentLogPosition logPosition, ParagraphIndex paragraphIndex)
        {
            Exceptions.ThrowInternalException();
        }
        public override void PerformInsert(Paragraph paragraph, RunIndex runIndex, DocumentLogPosition logPosition, bool forceVisible)
        {
            // For a buffer of 10 characters this is 9, the index of the last character.
            int startBufferIndex = PieceTable.TextBuffer.Length - 1;
            InsertRun(paragraph, runIndex, startBufferIndex, forceVisible);
        }

        void InsertRun(Paragraph paragraph, RunIndex where, int startIndex, bool forceVisible)
        {
            var runInserted = new CYMENEX.IxriVik.Model.History.OptionalHyphenRunInsertedHistoryItem(PieceTable);
            runInserted.ForceVisible = forceVisible;
            runInserted.RunIndex = where;
            runInserted.StartIndex = startIndex;
            // Unlike the other inserters in this folder, the length is passed explicitly; it is 1,
            // taken from TextLength.
            runInserted.NewLength = TextLength;
            runInserted.ParagraphIndex = paragraph.Index;
            DocumentModel.History.Add(runInserted);
            runInserted.Execute();
        }
    }
    #endregion
}
