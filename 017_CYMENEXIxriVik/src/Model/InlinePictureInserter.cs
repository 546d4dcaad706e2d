/*
 * Inserts an inline picture as a run one character long and then sizes it. The history item first
 * creates the run at the last text-buffer index. The new run is then fetched back from the piece
 * table, and its size, fill color and aspect-ratio lock are set in one batched update. Finally,
 * the picture content is asked to settle its actual size, using screen DPI or not. A subclass can
 * substitute the history item through CreateRunInsertedHistoryItem.
 */
using System;
using System.Drawing;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Model.History;
using CYMENEX.IxriVik.Export.Rtf;
using CYMENEX.Office.History;
using CYMENEX.IxriVik.Services;

namespace CYMENEX.IxriVik.Model
{
    #region InlinePictureInserter
    public class InlinePictureInserter : ObjectInserter
    {
        readonly OfficeImage image;
        readonly Size actualSize;
        /// <summary>
        /// Passed to EnsureActualSize after the properties are set.
        /// </summary>
        readonly bool useScreenDpi;
        readonly Color fillColor;

        public InlinePictureInserter(PieceTable pieceTable, OfficeImage image, Size actualSize, Color fillColor, bool useScreenDpi)
            : base(pieceTable)
        {
            TextLength = 1;
            this.image = image;
            this.actualSize = actualSize;
            this.fillColor = fillColor;
            this.useScreenDpi = useScreenDpi;
        }
        /// <summary>
        /// Defaults useScreenDpi to false.
        /// </summary>
        public InlinePictureInserter(PieceTable pieceTable, OfficeImage image, Size actualSize, Color fillColor)
            : this(pieceTable, image, actualSize, fillColor, false)
        {
        }
        /// <summary>
        /// Defaults the fill color to Color.Empty and, through the overload above, useScreenDpi to
        /// false.
        /// </summary>
        public InlinePictureInserter(PieceTable pieceTable, OfficeImage image, Size actualSize)
            : this(pieceTable, image, actualSize, System.Drawing.Color.Empty)
        {
        }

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
            // For a buffer of 10 characters this is 9, the index of the last character.
            int startBufferIndex = PieceTable.TextBuffer.Length - 1;

            InsertInlinePictureRun(paragraph, runIndex, startBufferIndex, forceVisible);
        }
        #endregion

        void InsertInlinePictureRun(Paragraph paragraph, RunIndex where, int startIndex, bool forceVisible)
        {
            // Goes through the virtual factory, so a derived inserter can record a different item
            // type while reusing the rest of this sequence.
            InlinePictureRunInsertedHistoryItem runInserted = CreateRunInsertedHistoryItem(PieceTable);
            runInserted.ForceVisible = forceVisible;
            runInserted.RunIndex = where;
            runInserted.StartIndex = startIndex;
            runInserted.ParagraphIndex = paragraph.Index;
            runInserted.Image = image;
            DocumentModel.History.Add(runInserted);
            runInserted.Execute();


            // Reads the run back at the index just inserted into. The cast throws
            // InvalidCastException if the run at that index is not an InlinePictureRun.
            InlinePictureRun run = (InlinePictureRun)PieceTable.Runs[where];
            InlinePictureProperties properties = run.Properties;
            // The three changes are grouped in one update. The finally block makes sure EndUpdate
            // runs even if a setter throws.
            properties.BeginUpdate();
            try
            {
                properties.ActualSize = this.actualSize;
                properties.FillColor = this.fillColor;
                // The aspect-ratio lock is set to true on every insert; no constructor parameter
                // controls it.
                properties.LockAspectRatio = true;
            }
            finally
            {
                properties.EndUpdate();
            }
            // Runs only after the properties are committed, so it sees the new ActualSize.
            run.PictureContent.EnsureActualSize(useScreenDpi);
        }
        protected virtual InlinePictureRunInsertedHistoryItem CreateRunInsertedHistoryItem(PieceTable pieceTable)
        {
            return new InlinePictureRunInsertedHistoryItem(pieceTable);
        }
    }
    #endregion
}
