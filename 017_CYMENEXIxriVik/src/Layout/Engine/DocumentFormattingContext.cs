/*
 * Holds the mutable layout state shared while formatting one piece table: the page layout, the
 * floating object, frame and table layouts, the footnote and endnote layouts, and the current
 * column and row. Note formatting uses the derived NoteFormattingContext, which adds the note
 * areas, the note section index and a link to the enclosing context.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.IxriVik.Layout.TableLayout;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Layout.Engine {
	public class DocumentFormattingContext : IDocumentFormattingContext {
		readonly DocumentLayout documentLayout;
		readonly PieceTable pieceTable;
		/// <summary>
		/// Unlike FootnotesLayout, the endnotes layout cannot be replaced after construction.
		/// </summary>
		readonly NotesLayout endnotesLayout;

		public DocumentFormattingContext(DocumentLayout documentLayout, PieceTable pieceTable) {
			this.documentLayout = documentLayout;
			this.pieceTable = pieceTable;
			this.endnotesLayout = new NotesLayout();
			FootnotesLayout = new NotesLayout();
			DrawingObjectsLayout = new FloatingObjectsLayout();
			ParagraphFramesLayout = new ParagraphFramesLayout();
			FloatingTablesLayout = new FloatingTablesLayout();
		}

		#region IDocumentFormattingContext Members
		public DocumentLayout DocumentLayout { get { return documentLayout; } }
		public DocumentModel DocumentModel { get { return pieceTable.DocumentModel; } }
		public PieceTable PieceTable { get { return pieceTable; } }
		public FloatingObjectsLayout DrawingObjectsLayout { get; set; }
		public ParagraphFramesLayout ParagraphFramesLayout { get; set; }
		public FloatingTablesLayout FloatingTablesLayout { get; set; }
		public NotesLayout FootnotesLayout { get; set; }
		public NotesLayout EndnotesLayout { get { return endnotesLayout; } }
		public int PageCount { get { return this.DocumentLayout.Pages.Count; } }
		public WordCompatibilityMode CompatibilityMode { get { return DocumentModel.CompatibilitySettings.CompatibilityMode; } }
		/// <summary>
		/// The page and area being formatted are always the last ones in the layout.
		/// </summary>
		public Page CurrentPage { get { return documentLayout.Pages.Last; } }
		public PageArea CurrentPageArea { get { return CurrentPage.Areas.Last; } }
		public Column CurrentColumn { get; set; }
		public Row CurrentRow { get; set; }
		/// <summary>
		/// Returns false when there are fewer than two pages; otherwise checks the page before the
		/// last.
		/// </summary>
		public bool IsPreviousPageContainsNotesOnly() {
			PageCollection pages = DocumentLayout.Pages;
			if (pages.Count < 2)
				return false;
			Page prevPage = pages[pages.Count - 2];
			return prevPage.ContainsNotesOnly;
		}
		public void ClearFootnotesLayoutAndRestorePage(FormatterPosition pos, Page page) {
			ClearNotesLayoutAndRestorePage(FootnotesLayout, pos, page);
		}
		public void ClearEndnotesLayoutAndRestorePage(FormatterPosition pos, Page page) {
			ClearNotesLayoutAndRestorePage(EndnotesLayout, pos, page);
		}
		/// <summary>
		/// Each note box that notes.Clear returns gives its height back to the column it was bound
		/// to. For example, a column 500 high with a 40-high box becomes 540.
		/// </summary>
		void ClearNotesLayoutAndRestorePage(NotesLayout notes, FormatterPosition pos, Page page) {
			IEnumerable<NoteBox> restoredBoxes = notes.Clear(PieceTable, pos);
			foreach (NoteBox noteBox in restoredBoxes) {
				Column column = page.Areas[noteBox.BoundAreaIndex].Columns[noteBox.BoundColumnIndex];
				Rectangle bounds = column.Bounds;
				bounds.Height += noteBox.Bounds.Height;
				column.Bounds = bounds;
			}
		}
		/// <summary>
		/// Expects CurrentRow to be set. A row inside a table cell reports the table's page rather
		/// than the last page.
		/// </summary>
		public Page GetCurrentlyFormattingPage() {
			TableCellViewInfo viewInfo = CurrentRow.GetCellViewInfo();
			return viewInfo == null ? CurrentPage : viewInfo.TableViewInfo.Page;
		}
		#endregion
	}
	public class NoteFormattingContext : DocumentFormattingContext {
		public NoteFormattingContext(DocumentLayout documentLayout, PieceTable pieceTable, SectionIndex noteSectionIndex, IDocumentFormattingContext parentContext)
			: base(documentLayout, pieceTable) {
			NoteSectionIndex = noteSectionIndex;
			ParentContext = parentContext;
		}
		public List<Rectangle> NoteAreas { get; } = new List<Rectangle>();

		/// <summary>
		/// Enumerable.Last throws InvalidOperationException when NoteAreas is empty.
		/// </summary>
		public Rectangle CurrentNoteAreaBounds {
			get {
				return NoteAreas.Last();
			}
		}
		public SectionIndex NoteSectionIndex { get; }
		public IDocumentFormattingContext ParentContext { get; }
	}
}
