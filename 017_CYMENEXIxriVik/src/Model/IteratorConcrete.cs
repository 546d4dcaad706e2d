/*
 * Concrete piece-table iterators that step a DocumentModelPosition by characters, by visible
 * characters that halt at field delimiters, by visible words, and by paragraphs. Each iterator
 * changes the position it is given in place. The visible variants read the piece table's
 * VisibleTextFilter once, at construction, and step over runs that the filter reports as hidden.
 * The paragraph iterator takes no account of hidden text.
 */
using System;

namespace CYMENEX.IxriVik.Model {
    #region CharactersDocumentModelIterator
    public class CharactersDocumentModelIterator : PieceTableIterator {
        public CharactersDocumentModelIterator(PieceTable pieceTable)
            : base(pieceTable) {
        }
        protected internal override void MoveForwardCore(DocumentModelPosition pos) {
            // Only the log position is stepped. The rest of the position is then rebuilt from it,
            // and no bounds are checked here.
            pos.LogPosition++;
            UpdateModelPositionByLogPosition(pos);
        }
        protected internal override void MoveBackCore(DocumentModelPosition pos) {
            pos.LogPosition--;
            UpdateModelPositionByLogPosition(pos);
        }
    }
    #endregion
    #region VisibleCharactersStopAtFieldsDocumentModelIterator
    public class VisibleCharactersStopAtFieldsDocumentModelIterator : PieceTableIterator {
        readonly IVisibleTextFilter filter;
        public VisibleCharactersStopAtFieldsDocumentModelIterator(PieceTable pieceTable)
            : base(pieceTable) {
            this.filter = pieceTable.VisibleTextFilter;
        }
        /// <summary>
        /// A field code run or a field result end run counts as a delimiter, and the
        /// visible-character iterator never finishes a step on one.
        /// </summary>
        protected internal virtual bool IsFieldDelimiter(DocumentModelPosition pos) {
            TextRunBase run = pos.PieceTable.Runs[pos.RunIndex];
            return run is FieldCodeRunBase || run is FieldResultEndRun;
        }
        protected internal override void MoveBackCore(DocumentModelPosition pos) {
            // A position that already sits on a delimiter does not move.
            if (IsFieldDelimiter(pos))
                return;
            bool retryMove;
            do {
                DocumentModelPosition.MoveBackwardCore(pos);
                if (IsFieldDelimiter(pos)) {
                    // A step onto a delimiter is undone, so the position stops next to it and the
                    // loop ends.
                    DocumentModelPosition.MoveForwardCore(pos);
                    break;
                }
                // The loop keeps stepping over hidden runs until it reaches a visible run or the
                // start of the document.
                retryMove = !IsStartOfDocument(pos) && !filter.IsRunVisible(pos.RunIndex);
            }
            while (retryMove);
        }
        protected internal override void MoveForwardCore(DocumentModelPosition pos) {
            if (IsFieldDelimiter(pos))
                return;
            bool retryMove;
            do {
                DocumentModelPosition.MoveForwardCore(pos);
                if (IsFieldDelimiter(pos)) {
                    DocumentModelPosition.MoveBackwardCore(pos);
                    break;
                }
                // The loop keeps stepping over hidden runs until it reaches a visible run or the
                // end of the document.
                retryMove = !IsEndOfDocument(pos) && !filter.IsRunVisible(pos.RunIndex);
            }
            while (retryMove);
        }
    }
    #endregion
    #region VisibleWordsIterator
    public class VisibleWordsIterator : WordsDocumentModelIterator {
        readonly IVisibleTextFilter filter;
        public VisibleWordsIterator(PieceTable pieceTable)
            : base(pieceTable) {
            this.filter = pieceTable.VisibleTextFilter;
        }
        protected internal override void SkipForward(PieceTableIterator iterator, DocumentModelPosition pos, System.Predicate<char> predicate) {
            // Hidden runs are skipped as if their characters matched the predicate, so word
            // boundaries ignore hidden text. The loop stops at the end of the document.
            while (!IsEndOfDocument(pos) &&
                (predicate(GetCharacter(pos)) || !filter.IsRunVisible(pos.RunIndex)))
                iterator.MoveForwardCore(pos);
        }
        /// <summary>
        /// This mirrors SkipForward: it moves back over matching characters and hidden runs, and
        /// stops at the start of the document.
        /// </summary>
        protected internal override void SkipBackward(PieceTableIterator iterator, DocumentModelPosition pos, System.Predicate<char> predicate) {
            while (!IsStartOfDocument(pos) && 
                (predicate(GetCharacter(pos)) || !filter.IsRunVisible(pos.RunIndex)))
                iterator.MoveBackCore(pos);
        }
    }
    #endregion
    #region ParagraphsDocumentModelIterator (not respect hidden text)
    public class ParagraphsDocumentModelIterator : PieceTableIterator {
        public ParagraphsDocumentModelIterator(PieceTable pieceTable)
            : base(pieceTable) {
        }
        protected internal override void MoveForwardCore(DocumentModelPosition pos) {
            ParagraphIndex lastParagrapgIndex = PieceTable.Paragraphs.Last.Index;
            // A position that is already past the last paragraph stays where it is.
            if (pos.ParagraphIndex > lastParagrapgIndex)
                return;
            pos.ParagraphIndex++;
            if (pos.ParagraphIndex <= lastParagrapgIndex) {
                Paragraph nextParagraph = PieceTable.Paragraphs[pos.ParagraphIndex];
                pos.LogPosition = nextParagraph.LogPosition;
                pos.RunIndex = nextParagraph.FirstRunIndex;
            }
            else {
                // Stepping past the last paragraph gives an end position one beyond that
                // paragraph. For example, if it ends at log position 49 and its last run is 7, the
                // result is LogPosition 50 and RunIndex 8.
                Paragraph last = PieceTable.Paragraphs.Last;
                pos.LogPosition = last.EndLogPosition + 1;
                pos.RunIndex = last.LastRunIndex + 1;
            }
            // Both branches leave the position at the start of a run, so the run start equals the
            // log position.
            pos.RunStartLogPosition = pos.LogPosition;
        }
        protected internal override void MoveBackCore(DocumentModelPosition pos) {
            Paragraph currentParagraph = PieceTable.Paragraphs[pos.ParagraphIndex];
            // The position moves to the previous paragraph only when it is already at a paragraph
            // start. Otherwise it goes to the start of the current paragraph, and at the start of
            // paragraph zero it stays put.
            if (pos.LogPosition == currentParagraph.LogPosition && pos.ParagraphIndex > ParagraphIndex.Zero)
                pos.ParagraphIndex--;
            currentParagraph = PieceTable.Paragraphs[pos.ParagraphIndex];
            pos.LogPosition = currentParagraph.LogPosition;
            pos.RunStartLogPosition = pos.LogPosition;
            pos.RunIndex = currentParagraph.FirstRunIndex;
        }
    }
    #endregion
}
