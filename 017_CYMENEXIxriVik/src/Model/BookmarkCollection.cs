/*
 * Holds a piece table's bookmarks in list order and finds them by name or by position. Name lookup
 * uses current-culture comparison and ignores case unless the document model's bookmark options
 * ask for case-sensitive names. Position lookups scan from the last bookmark back to the first, so
 * when spans overlap, the one latest in the list wins.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.IxriVik.Model {
    public abstract class BookmarkBaseCollection<T> : DocumentIntervalCollection<T> where T : BookmarkBase, IDocumentModelStructureChangedListener {
        protected BookmarkBaseCollection(PieceTable pieceTable) : base(pieceTable) {
        }
        public void Clear() {
            InnerList.Clear();
        }
        /// <summary>
        /// Asks each bookmark, in index order, to recompute its interval.
        /// </summary>
        public virtual void UpdateIntervals() {
            for (int i = 0; i < Count; i++)
                this[i].UpdateInterval();
        }
    }
    public class BookmarkCollection : BookmarkBaseCollection<Bookmark> {
        public BookmarkCollection(PieceTable pieceTable) : base(pieceTable) {
        }

        bool CaseSensitiveNames { get { return this.PieceTable.DocumentModel.BookmarkOptions.CaseSensitiveNames; } }

        public virtual Bookmark FindByName(string name) {
            int index = FindIndexByName(name);
            if (index >= 0)
                return this[index];
            return null;
        }

        /// <summary>
        /// Linear scan that returns the index of the first match, or -1 when nothing matches. With
        /// case-insensitive names, "Intro" and "intro" find the same bookmark.
        /// </summary>
        public virtual int FindIndexByName(string name) {
            StringComparison comparisonType;
            if (CaseSensitiveNames)
                comparisonType = StringComparison.CurrentCulture;
            else
                comparisonType = StringComparison.CurrentCultureIgnoreCase;
            for (int i = 0; i < Count; i++) {
                if (String.Compare(this[i].Name, name, comparisonType) == 0)
                    return i;
            }
            return -1;
        }
        /// <summary>
        /// Returns a bookmark whose normalized span fully contains the selection's normalized span.
        /// Both ends count as inside.
        /// </summary>
        public virtual Bookmark GetBookmarkFromSelection(Selection selection) {
            for (int i = Count - 1; i >= 0; i--)
                if (selection.NormalizedEnd <= this[i].NormalizedEnd && selection.NormalizedStart >= this[i].NormalizedStart)
                    return this[i];
            return null;
        }
        /// <summary>
        /// Both bounds are inclusive, so a position exactly at a bookmark's normalized end still
        /// matches it.
        /// </summary>
        public virtual Bookmark GetBookmarkFromDocumentLogPosition(DocumentLogPosition logPosition) {
            for (int i = Count - 1; i >= 0; i--)
                if (logPosition <= this[i].NormalizedEnd && logPosition >= this[i].NormalizedStart)
                    return this[i];
            return null;
        }
    }
    /// <summary>
    /// Orders bookmarks by Name using the default string comparer, which sorts a null name before
    /// any string.
    /// </summary>
    public class BookmarkNameComparer : System.Collections.Generic.IComparer<Bookmark> {
        public int Compare(Bookmark x, Bookmark y)
        {
            return Comparer<string>.Default.Compare(x.Name, y.Name);
        }
    }
}
