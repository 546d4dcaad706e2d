/*
 * Locates a layout position inside a note's own text by first picking a page that carries a note
 * box, then using that box's content page. LookupPage ignores the start index and goes through
 * LookupPreferredPage, which tries PreferredPageIndex and otherwise falls back to
 * LookupPreferredPageBackward or LookupPreferredPageForward with IsPageMatch. Subclasses decide
 * which note box a page holds through GetNoteBox, and the position is relative to that box's
 * top-left corner.
 */
namespace CYMENEX.IxriVik.Layout {
    #region NoteDocumentLayoutPosition (abstract class)
    public abstract class NoteDocumentLayoutPosition : DocumentLayoutPosition {
        int preferredPageIndex;
        readonly Model.Note note;
        bool useLastAvailablePosition;
        /// <summary>
        /// The base gets the note's piece table, so the log position is resolved in the note's
        /// text, not the main body.
        /// </summary>
        public NoteDocumentLayoutPosition(DocumentLayout documentLayout, Model.Note note, Model.DocumentLogPosition logPosition, int preferredPageIndex) : base(documentLayout, note.PieceTable, logPosition) {
            this.preferredPageIndex = preferredPageIndex;
            this.note = note;
        }
        #region Properties
        public int PreferredPageIndex { get { return preferredPageIndex; } set { preferredPageIndex = value; } }
        protected override bool UseLastAvailablePosition { get { return useLastAvailablePosition; } set { useLastAvailablePosition = value; } }
        /// <summary>
        /// Being relative, the position is offset by GetRelativePosition.
        /// </summary>
        protected internal override bool IsRelative { get { return true; } }
        protected internal Model.Note Note { get { return note; } }
        #endregion
        protected internal override Page LookupPage(PageCollection pages, int startIndex) {
            return LookupPreferredPage(pages);
        }
        Page LookupPreferredPage(PageCollection pages) {
            // An index past the last page, such as 7 with 5 pages, goes backward; a negative index
            // goes forward.
            if (PreferredPageIndex >= pages.Count)
                return LookupPreferredPageBackward(pages, IsPageMatch);
            if (PreferredPageIndex < 0)
                return LookupPreferredPageForward(pages, IsPageMatch);
            Page preferredPage = pages[PreferredPageIndex];
            if (IsPageMatch(preferredPage))
                return preferredPage;
            // The preferred page exists but has no note box for this note, so the backward lookup
            // takes over.
            return LookupPreferredPageBackward(pages, IsPageMatch);
        }
        bool IsPageMatch(Page page) {
            NoteBox noteBox = GetNoteBox(page);
            if (noteBox != null)
                return true;
            return false;
        }
        /// <summary>
        /// Overridden with an empty body, so no piece-table check is made for the page area here.
        /// </summary>
        protected internal override void CheckPageAreaPieceTable(PageArea pageArea) {
            return;
        }
        protected internal override PageArea LookupPageArea(Page page, int startIndex) {
            NoteBox noteBox = GetNoteBox(page);
            if (noteBox != null)
                return noteBox.ContentPage.Areas.First;
            return null;
        }
        protected internal abstract NoteBox GetNoteBox(Page page);
        protected internal override System.Drawing.Point GetRelativePosition() {
            if (!object.ReferenceEquals(Page, null)) {
                NoteBox noteBox = GetNoteBox(Page);
                if (!object.ReferenceEquals(noteBox, null))
                    return noteBox.Bounds.Location;
            }
            // Reached when Page is null or has no note box, giving a zero offset.
            return System.Drawing.Point.Empty;
        }
    }
    #endregion
}
