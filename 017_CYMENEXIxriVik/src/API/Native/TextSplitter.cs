/*
 * Cuts the current run into text elements for the document walk, ending a piece either at the run
 * end or at the nearest accessory iterator position inside the run. The shared
 * DocumentIteratorState is moved forward first. Then the text from the current position over the
 * state's interval length is read and wrapped as plain text, a footnote custom mark or an endnote
 * custom mark. The created element is kept in Current.
 */
namespace CYMENEX.IxriVik.API.Native
{
    using System.Text;
    using CYMENEX.IxriVik.API.Native.Implementation;
    using CYMENEX.IxriVik.Model;


internal class TextSplitter

    {
        private readonly PieceTable pieceTable;
        private readonly bool visibleTextOnly;
        private IDocumentElement current;

        public TextSplitter(PieceTable pieceTable, bool visibleTextOnly)
        {
            this.pieceTable = pieceTable;
            this.visibleTextOnly = visibleTextOnly;
        }

        public IDocumentElement Current => current;

        /// <summary>
        /// With visibleTextOnly set, a hidden run yields no element: the state is only moved to the
        /// accessory position inside the run, or else to the run end, and false is returned.
        /// </summary>
        public bool CheckTextRun(DocumentElementType elementType, DocumentIteratorState currentState, DocumentLogPosition? nearestIteratorPosition)
        {
            if (visibleTextOnly && !currentState.IsCurrentRunVisible)
            {
                if (ShouldCheckNearestIteratorPosition(currentState, nearestIteratorPosition))
                    currentState.CheckToIteratorPosition(nearestIteratorPosition.Value);
                else
                    currentState.CheckToRunEnd();

                return false;
            }

            return CheckTextRunCore(elementType, currentState, nearestIteratorPosition);
        }

        internal bool CheckTextRunCore(DocumentElementType elementType, DocumentIteratorState currentState, DocumentLogPosition? nearestIteratorPosition)
        {
            // A split run stays current, so the state is flagged as split and its offset into the
            // run is recomputed; a run read to its end is left with NextRun instead.
            if (ShouldCheckNearestIteratorPosition(currentState, nearestIteratorPosition))
            {
                currentState.CheckToIteratorPosition(nearestIteratorPosition.Value);
                if (!GetCurrentText(elementType, currentState))
                    return false;

                currentState.IsAtSplittedTextRun = true;
                currentState.RecalcCurrentRunLeftOffset();
            }
            else
            {
                currentState.CheckToRunEnd();
                if (!GetCurrentText(elementType, currentState))
                    return false;

                currentState.NextRun();
            }

            return true;
        }

        private bool ShouldCheckNearestIteratorPosition(DocumentIteratorState currentState, DocumentLogPosition? nearestIteratorPosition)
        {
            return nearestIteratorPosition != null && currentState.IsInCurrentRun(nearestIteratorPosition.Value);
        }

        internal bool GetCurrentText(DocumentElementType elementType, DocumentIteratorState currentState)
        {
            // Returns false and leaves Current unchanged when CheckRangeEnd fails or when the mask
            // lacks the element type this run calls for.
            if (!currentState.CheckRangeEnd())
                return false;

            var text = GetCurrentTextCore(currentState);
            var textProperties = currentState.GetCurrentRunTextProperties();
            var position = currentState.CurrentPosition.ToInt();
            // A run tied to a note becomes a custom mark carrying the note's own piece table; any
            // note that is not a Footnote is treated as an endnote.
            var note = currentState.CurrentRun.GetNote();
            if(note == null)
            {
                if ((elementType & DocumentElementType.Text) == 0)
                    return false;

                current = new DocumentText(position, currentState.IntervalLength, text, textProperties);
            }
            else if (note is Footnote)
            {
                if ((elementType & DocumentElementType.FootnoteCustomMark) == 0)
                    return false;

                current = new DocumentFootnoteCustomMark(position, currentState.IntervalLength, text, textProperties, note.PieceTable, currentState.UnitConverter);
            }
            else
            {
                if ((elementType & DocumentElementType.EndnoteCustomMark) == 0)
                    return false;

                current = new DocumentEndnoteCustomMark(position, currentState.IntervalLength, text, textProperties, note.PieceTable, currentState.UnitConverter);
            }

            return true;
        }

        internal string GetCurrentTextCore(DocumentIteratorState currentState)
        {
            // The run lookup spans IntervalLength + 1 positions from the current one, and each
            // read below stops one offset before end.RunOffset.
            var runInfo = pieceTable.FindRunInfo(currentState.CurrentPosition, currentState.IntervalLength + 1);
            var start = runInfo.Start;
            var end = runInfo.End;
            var firstRun = pieceTable.Runs[start.RunIndex];
            if (start.RunIndex == end.RunIndex)
                return firstRun.GetPlainText(pieceTable.TextBuffer, start.RunOffset, end.RunOffset - 1);
            else
            {
                // For a start at run 4 offset 2 and an end at run 6 offset 0, this reads run 4
                // from offset 2 to its last offset, all of run 5, and nothing of run 6.
                var builder = new StringBuilder();
                builder.Append(firstRun.GetPlainText(pieceTable.TextBuffer, start.RunOffset, firstRun.Length - 1));
                var endRunIndex = end.RunIndex;
                for (var i = start.RunIndex + 1; i < endRunIndex; i++)
                    builder.Append(pieceTable.Runs[i].GetPlainText(pieceTable.TextBuffer));

                if (end.RunOffset > 0)
                {
                    var lastRun = pieceTable.Runs[end.RunIndex];
                    builder.Append(lastRun.GetPlainText(pieceTable.TextBuffer, 0, end.RunOffset - 1));
                }

                return builder.ToString();
            }
        }
    }
}
