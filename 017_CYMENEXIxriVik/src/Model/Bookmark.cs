/*
 * Represents a named bookmark over a span of the piece table, and decides whether a name is valid
 * and whether the bookmark counts as hidden. GetTableRange maps the bookmark's start and end
 * paragraphs to table cells and returns the column indexes of those cells as a BookmarkTableRange.
 * When no such range applies, both slots hold Int32.MinValue, and callers detect that case through
 * Validate.
 */
using System;

namespace CYMENEX.IxriVik.Model {
    #region Bookmark
    public class Bookmark : BookmarkBase {
        string name;

        /// <summary>
        /// Trims leading and trailing white space before checking, so " ab " is tested as "ab". A
        /// name of only spaces becomes empty and passes, because the core check returns true for
        /// length zero. A null name throws on Trim.
        /// </summary>
        public static bool IsNameValid(string name) {
            string nameWithoutSpaces = name.Trim();
            return IsNameValidCore(nameWithoutSpaces);
        }

        static bool IsNameValidCore(string name) {
            int nameLength = name.Length;
            // The first character must be a letter, so "1abc" and "_abc" fail. Every character
            // must be a letter, a digit or an underscore, so "a_b2" passes and "a-b" fails.
            if (nameLength > 0 && !Char.IsLetter(name[0]))
                return false;
            for (int counter = 0; counter < nameLength; counter++) {
                if (!Char.IsLetterOrDigit(name[counter]) && name[counter] != '_')
                    return false;
            }
            return true;
        }

        public Bookmark(PieceTable pieceTable, DocumentLogPosition start, DocumentLogPosition end) : this(pieceTable, start, end, false) { }
        public Bookmark(PieceTable pieceTable, DocumentLogPosition start, DocumentLogPosition end, bool forceUpdateInterval)
            : base(pieceTable, start, end, forceUpdateInterval) {
        }

        public string Name { get { return name; } set { name = value; } }
        /// <summary>
        /// A bookmark is hidden when its name is null, empty or starts with an underscore, such as
        /// "_x". Such a name could not pass IsNameValid, because that check requires a leading
        /// letter.
        /// </summary>
        public bool IsHidden { get { return String.IsNullOrEmpty(this.name) || this.name.StartsWith('_'); } }

        public override string ToString() {
            return this.name;
        }
        public override void Visit(IDocumentIntervalVisitor visitor) {
            visitor.Visit(this);
        }
        protected internal override void Delete(int index) {
            this.PieceTable.DeleteBookmarkCore(index);
        }

        /// <summary>
        /// Gives a real range only when the bookmark starts inside a table cell, ends beyond that
        /// cell, and ends in a cell of the same table. In every other case both indexes are
        /// Int32.MinValue.
        /// </summary>
        public BookmarkTableRange GetTableRange() {
            TableCell startCell = this.PieceTable.Paragraphs[this.Interval.Start.ParagraphIndex].GetCell();
            if (startCell == null)
                return new BookmarkTableRange(Int32.MinValue, Int32.MinValue);
            ParagraphIndex endParagraphIndex = this.Interval.End.ParagraphIndex;
            // A bookmark ending at or before the start cell's last paragraph lies inside one cell,
            // so it gets no range.
            if (startCell.EndParagraphIndex >= endParagraphIndex)
                return new BookmarkTableRange(Int32.MinValue, Int32.MinValue);
            // The end cell is looked up from the paragraph before the end paragraph index. The
            // guard keeps that index from dropping below 0.
            if (endParagraphIndex > new ParagraphIndex(0))
                endParagraphIndex--;
            TableCell endCell = this.PieceTable.Paragraphs[endParagraphIndex].GetCell();
            if (endCell == null)
                return new BookmarkTableRange(Int32.MinValue, Int32.MinValue);
            if (!object.Equals(startCell.Table, endCell.Table))
                return new BookmarkTableRange(Int32.MinValue, Int32.MinValue);
            return new BookmarkTableRange(startCell.IndexInRow, endCell.IndexInRow);
        }
    }
    public struct BookmarkTableRange {
        readonly int startColumnIndex;
        readonly int endColumnIndex;

        public BookmarkTableRange(int leftCellIndex, int rightCellIndex) {
            this.startColumnIndex = leftCellIndex;
            this.endColumnIndex = rightCellIndex;
        }

        public int StartColumnIndex { get { return startColumnIndex; } }
        public int EndColumnIndex { get { return endColumnIndex; } }

        /// <summary>
        /// True only when neither index is negative, so the Int32.MinValue pair used for "no range"
        /// fails.
        /// </summary>
        public bool Validate() {
            return !(this.startColumnIndex < 0 || this.endColumnIndex < 0);
        }
    }
    #endregion
}
