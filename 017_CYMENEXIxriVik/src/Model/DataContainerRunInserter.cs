/*
 * Inserts an IDataContainer as a run one character long. PerformInsert builds a
 * DataContainerRunInsertedHistoryItem pointing at the last character of the text buffer, adds it
 * to the document history and executes it. Merging with a neighbouring insertion is refused.
 */
using System;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.Utils;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Model.History;

namespace CYMENEX.IxriVik.Model
{
    public class DataContainerRunInserter : ObjectInserter
    {
        readonly IDataContainer dataContainer;

        public DataContainerRunInserter(PieceTable pieceTable, IDataContainer dataContainer)
            : base(pieceTable)
        {
            // Rejects a null container up front, before anything reaches the history.
            Guard.ArgumentNotNull(dataContainer, "dataContainer");
            TextLength = 1;
            this.dataContainer = dataContainer;
        }

        /// <summary>
        /// Returns false for every position, so the Merge override that throws should never be
        /// reached.
        /// </summary>
        public override bool CanMerge(DocumentLogPosition logPosition)
        {
            return false;
        }
        public override void Merge(DocumentLogPosition logPosition, ParagraphIndex paragraphIndex)
        {
            Exceptions.ThrowInternalException();
        }
        #region PerformInsert
        public override void PerformInsert(Paragraph paragraph, RunIndex runIndex, DocumentLogPosition logPosition, bool forceVisible)
        {
            DataContainerRunInsertedHistoryItem runInserted = new DataContainerRunInsertedHistoryItem(PieceTable);
            runInserted.ForceVisible = forceVisible;
            runInserted.RunIndex = runIndex;
            // The run starts at the buffer's last index; for a buffer of 10 characters that is 9.
            runInserted.StartIndex = PieceTable.TextBuffer.Length - 1;
            runInserted.ParagraphIndex = paragraph.Index;
            runInserted.DataContainer = dataContainer;
            DocumentModel.History.Add(runInserted);
            runInserted.Execute();
        }
        #endregion
    }
}
