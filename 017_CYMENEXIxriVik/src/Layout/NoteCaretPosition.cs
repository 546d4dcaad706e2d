/*
 * Places the caret inside footnote and endnote text. Ordinary caret and drag-caret logic runs
 * first, and the resulting rectangles are then shifted by the location of the note box that holds
 * the position on the current page. Each caret class owns a helper that, after the base update has
 * resolved a layout position, picks a log position from it, looks up the matching footnote or
 * endnote box on that page and keeps it for later bounds calls. Update must therefore run before
 * CalculateCaretBounds or GetRowBoundsRelativeToPage, or the offset is stale. Layout-position
 * classes tie the caret to the note's own piece table, and the explicit variants pin the caret to
 * a fixed, clamped log position.
 */
using System.Drawing;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Layout {
	#region NoteBoxCaretPositionHelper
	/// <summary>
	/// Holds the shared state for note carets: the note box found by the last Update and the piece
	/// table used to turn layout boxes back into log positions. Subclasses only decide whether that
	/// box is searched among footnotes or endnotes.
	/// </summary>
	abstract class NoteBoxCaretPositionHelper {
		/// <summary>
		/// Null until Update runs, or when the page has no matching box; GetOffset then yields
		/// Point.Empty, so bounds pass through unshifted.
		/// </summary>
		NoteBox box;
		public readonly CYMENEX.IxriVik.Model.PieceTable PieceTable;
		internal abstract NoteBox GetNoteBox(Page page, CYMENEX.IxriVik.Model.DocumentLogPosition position);
		public NoteBoxCaretPositionHelper(CYMENEX.IxriVik.Model.PieceTable pieceTable) {
			this.PieceTable = pieceTable;
		}
		/// <summary>
		/// Takes the log position to search for from the deepest detail the layout position
		/// reached. That is a character's first position, else the row's first position, else the
		/// start of the piece table. The box is replaced on every call, even with null. The result
		/// is always true, so callers learn of failure only through their own base update.
		/// </summary>
		public bool Update(Page page, DocumentLayoutPosition layoutPosition) {
			CYMENEX.IxriVik.Model.DocumentLogPosition position;
			switch (layoutPosition.DetailsLevel) {
				case DocumentLayoutDetailsLevel.Character:
					position = layoutPosition.Character.GetFirstPosition(PieceTable).LogPosition;
					break;
				case DocumentLayoutDetailsLevel.Row:
					position = layoutPosition.Row.GetFirstPosition(PieceTable).LogPosition;
					break;
				default:
					position = PieceTable.DocumentStartLogPosition;
					break;
			}
			this.box = GetNoteBox(page, position);
			return true;
		}
		/// <summary>
		/// Rectangle is a value type, so Offset changes the local copy, which is then returned. For
		/// example, base bounds at (10, 5) of size 1x12, in a box located at (72, 600), become (82,
		/// 605) with the same size.
		/// </summary>
		public Rectangle CalculateCaretBounds(Rectangle result) {
			result.Offset(GetOffset());
			return result;
		}
		internal Point GetOffset() {
			return box != null ? box.Bounds.Location : Point.Empty;
		}
	}
	#region FootnoteBoxCaretPositionHelper
	class FootnoteBoxCaretPositionHelper : NoteBoxCaretPositionHelper {
		public FootnoteBoxCaretPositionHelper(CYMENEX.IxriVik.Model.PieceTable pieceTable)
			: base(pieceTable) {
		}
		internal override NoteBox GetNoteBox(Page page, CYMENEX.IxriVik.Model.DocumentLogPosition position) {
			return page.FindFootnoteBox(position, this.PieceTable);
		}
	}
	#endregion
	#region EndnoteBoxCaretPositionHelper
	class EndnoteBoxCaretPositionHelper : NoteBoxCaretPositionHelper {
		public EndnoteBoxCaretPositionHelper(CYMENEX.IxriVik.Model.PieceTable pieceTable)
			: base(pieceTable) {
		}
		internal override NoteBox GetNoteBox(Page page, CYMENEX.IxriVik.Model.DocumentLogPosition position) {
			return page.FindEndnoteBox(position, this.PieceTable);
		}
	}
	#endregion
	#endregion
	#region NoteCaretPosition
	/// <summary>
	/// Caret for text being edited inside a footnote or endnote. The helper comes from an abstract
	/// factory called in this constructor, so overrides run before the derived constructor body and
	/// must not read the derived class's own fields.
	/// </summary>
	public abstract class NoteCaretPosition : CaretPosition {
		#region Fields
		readonly NoteBoxCaretPositionHelper noteBoxCaretPositionHelper;
		#endregion
		internal abstract NoteBoxCaretPositionHelper CreateNoteBoxCaretPositionHelper(CYMENEX.IxriVik.Model.PieceTable pieceTable);
		public NoteCaretPosition(RichEditView view, int preferredPageIndex, CYMENEX.IxriVik.Model.PieceTable pieceTable)
			: base(view, pieceTable, preferredPageIndex) {
			this.noteBoxCaretPositionHelper = CreateNoteBoxCaretPositionHelper(pieceTable);
		}
		#region Properties
		internal NoteBoxCaretPositionHelper NoteBoxCaretPositionHelper { get { return noteBoxCaretPositionHelper; } }
		#endregion
		#region Methods
		/// <summary>
		/// Order matters: base.Update resolves LayoutPosition and PageViewInfo, and the helper
		/// reads them afterwards. When the base update fails, the note box is still refreshed from
		/// the layout position's page if one was found, so later bounds use a current offset. The
		/// method still reports false in that case.
		/// </summary>
		public override bool Update(DocumentLayoutDetailsLevel detailsLevel) {
			if (!base.Update(detailsLevel)) {
				Page page = LayoutPosition.Page;
				if (page != null)
					this.noteBoxCaretPositionHelper.Update(page, this.LayoutPosition);
				return false;
			}
			return this.noteBoxCaretPositionHelper.Update(this.PageViewInfo.Page, this.LayoutPosition);
		}
		/// <summary>
		/// Shifts the base bounds by the note box location from the last Update; with no box they
		/// come back unchanged.
		/// </summary>
		public override Rectangle CalculateCaretBounds() {
			Rectangle result = base.CalculateCaretBounds();
			return noteBoxCaretPositionHelper.CalculateCaretBounds(result);
		}
		/// <summary>
		/// Gives row bounds the same note box shift as the caret bounds, so both stay in one
		/// coordinate space.
		/// </summary>
		protected internal override Rectangle GetRowBoundsRelativeToPage() {
			Rectangle result = base.GetRowBoundsRelativeToPage();
			return noteBoxCaretPositionHelper.CalculateCaretBounds(result);
		}
		#endregion
	}
	#endregion
	#region FootnoteCaretPosition
	/// <summary>
	/// Footnote flavour: every factory returns the footnote counterpart, so carets derived from
	/// this one keep searching footnote boxes.
	/// </summary>
	public class FootnoteCaretPosition : NoteCaretPosition {
		public FootnoteCaretPosition(RichEditView view, int preferredPageIndex, CYMENEX.IxriVik.Model.PieceTable pieceTable)
			: base(view, preferredPageIndex, pieceTable) {
		}
		internal override NoteBoxCaretPositionHelper CreateNoteBoxCaretPositionHelper(CYMENEX.IxriVik.Model.PieceTable pieceTable) {
			return new FootnoteBoxCaretPositionHelper(pieceTable);
		}
		protected internal override DocumentLayoutPosition CreateCaretDocumentLayoutPosition(CYMENEX.IxriVik.Model.PieceTable targetPieceTable) {
			return new FootnoteBoxCaretDocumentLayoutPosition(this.View, targetPieceTable, this.PreferredPageIndex);
		}
		/// <summary>
		/// The explicit caret reuses the piece table this caret was built with, read back from the
		/// helper.
		/// </summary>
		protected internal override CaretPosition CreateExplicitCaretPosition(CYMENEX.IxriVik.Model.DocumentLogPosition logPosition) {
			return new ExplicitFootnoteBoxCaretPosition(this.View, this.NoteBoxCaretPositionHelper.PieceTable, logPosition, this.PreferredPageIndex);
		}
		protected internal override DragCaretPosition CreateDragCaretPosition(CYMENEX.IxriVik.Model.PieceTable pieceTable) {
			return new FootnoteBoxDragCaretPosition(this.View, pieceTable, this.PreferredPageIndex);
		}
	}
	#endregion
	#region EndnoteCaretPosition
	/// <summary>
	/// Endnote mirror of FootnoteCaretPosition; every factory returns the endnote counterpart.
	/// </summary>
	public class EndnoteCaretPosition : NoteCaretPosition {
		public EndnoteCaretPosition(RichEditView view, int preferredPageIndex, CYMENEX.IxriVik.Model.PieceTable pieceTable)
			: base(view, preferredPageIndex, pieceTable) {
		}
		internal override NoteBoxCaretPositionHelper CreateNoteBoxCaretPositionHelper(CYMENEX.IxriVik.Model.PieceTable pieceTable) {
			return new EndnoteBoxCaretPositionHelper(pieceTable);
		}
		protected internal override DocumentLayoutPosition CreateCaretDocumentLayoutPosition(CYMENEX.IxriVik.Model.PieceTable targetPieceTable) {
			return new EndnoteBoxCaretDocumentLayoutPosition(this.View, targetPieceTable, this.PreferredPageIndex);
		}
		protected internal override CaretPosition CreateExplicitCaretPosition(CYMENEX.IxriVik.Model.DocumentLogPosition logPosition) {
			return new ExplicitEndnoteBoxCaretPosition(this.View, this.NoteBoxCaretPositionHelper.PieceTable, logPosition, this.PreferredPageIndex);
		}
		protected internal override DragCaretPosition CreateDragCaretPosition(CYMENEX.IxriVik.Model.PieceTable pieceTable) {
			return new EndnoteBoxDragCaretPosition(this.View, pieceTable, this.PreferredPageIndex);
		}
	}
	#endregion
	#region NoteBoxDragCaretPosition
	/// <summary>
	/// Drag caret for note text. It applies the same note box shift as NoteCaretPosition but,
	/// unlike it, leaves the note box untouched when the base update fails.
	/// </summary>
	public abstract class NoteBoxDragCaretPosition : DragCaretPosition {
		readonly NoteBoxCaretPositionHelper noteBoxCaretPositionHelper;
		internal abstract NoteBoxCaretPositionHelper GetNoteBoxPositionHelper(CYMENEX.IxriVik.Model.PieceTable pieceTable);
		/// <summary>
		/// GetNoteBoxPositionHelper is invoked here, before any derived constructor body has run.
		/// </summary>
		public NoteBoxDragCaretPosition(RichEditView view, CYMENEX.IxriVik.Model.PieceTable pieceTable, int preferredPageIndex)
			: base(view, pieceTable, preferredPageIndex) {
			this.noteBoxCaretPositionHelper = GetNoteBoxPositionHelper(pieceTable);
		}
		internal NoteBoxCaretPositionHelper NoteBoxCaretPositionHelper { get { return noteBoxCaretPositionHelper; } }
		public override Rectangle CalculateCaretBounds() {
			Rectangle result = base.CalculateCaretBounds();
			return noteBoxCaretPositionHelper.CalculateCaretBounds(result);
		}
		protected internal override Rectangle GetRowBoundsRelativeToPage() {
			Rectangle result = base.GetRowBoundsRelativeToPage();
			return noteBoxCaretPositionHelper.CalculateCaretBounds(result);
		}
		public override bool Update(DocumentLayoutDetailsLevel detailsLevel) {
			if (!base.Update(detailsLevel))
				return false;
			return this.noteBoxCaretPositionHelper.Update(this.PageViewInfo.Page, this.LayoutPosition);
		}
	}
	#endregion
	#region FootnoteBoxDragCaretPosition
	public class FootnoteBoxDragCaretPosition : NoteBoxDragCaretPosition {
		public FootnoteBoxDragCaretPosition(RichEditView view, CYMENEX.IxriVik.Model.PieceTable pieceTable, int preferredPageIndex)
			: base(view, pieceTable, preferredPageIndex) {
		}
		internal override NoteBoxCaretPositionHelper GetNoteBoxPositionHelper(CYMENEX.IxriVik.Model.PieceTable pieceTable) {
			return new FootnoteBoxCaretPositionHelper(pieceTable);
		}
		protected internal override DocumentLayoutPosition CreateCaretDocumentLayoutPosition(CYMENEX.IxriVik.Model.PieceTable targetPieceTable) {
			return new FootnoteBoxCaretDocumentLayoutPosition(this.View, targetPieceTable, this.PreferredPageIndex);
		}
		/// <summary>
		/// Unlike FootnoteCaretPosition, this builds the explicit caret on the model's active piece
		/// table rather than on the piece table this drag caret was created with.
		/// </summary>
		protected internal override CaretPosition CreateExplicitCaretPosition(CYMENEX.IxriVik.Model.DocumentLogPosition logPosition) {
			return new ExplicitFootnoteBoxCaretPosition(this.View, this.View.DocumentModel.ActivePieceTable, logPosition, this.PreferredPageIndex);
		}
	}
	#endregion
	#region EndnoteBoxDragCaretPosition
	public class EndnoteBoxDragCaretPosition : NoteBoxDragCaretPosition {
		public EndnoteBoxDragCaretPosition(RichEditView view, CYMENEX.IxriVik.Model.PieceTable pieceTable, int preferredPageIndex)
			: base(view, pieceTable, preferredPageIndex) {
		}
		internal override NoteBoxCaretPositionHelper GetNoteBoxPositionHelper(CYMENEX.IxriVik.Model.PieceTable pieceTable) {
			return new EndnoteBoxCaretPositionHelper(pieceTable);
		}
		protected internal override DocumentLayoutPosition CreateCaretDocumentLayoutPosition(CYMENEX.IxriVik.Model.PieceTable targetPieceTable) {
			return new EndnoteBoxCaretDocumentLayoutPosition(this.View, targetPieceTable, this.PreferredPageIndex);
		}
		protected internal override CaretPosition CreateExplicitCaretPosition(CYMENEX.IxriVik.Model.DocumentLogPosition logPosition) {
			return new ExplicitEndnoteBoxCaretPosition(this.View, this.View.DocumentModel.ActivePieceTable, logPosition, this.PreferredPageIndex);
		}
	}
	#endregion
	#region NoteBoxCaretDocumentLayoutPosition
	/// <summary>
	/// Layout position that locates the caret within a note. The public constructor casts the piece
	/// table's content type to Note, so it throws InvalidCastException for a piece table holding
	/// other content. The position starts at log position zero.
	/// </summary>
	public abstract class NoteBoxCaretDocumentLayoutPosition : NoteDocumentLayoutPosition {
		readonly RichEditView view;
		public NoteBoxCaretDocumentLayoutPosition(RichEditView view, CYMENEX.IxriVik.Model.PieceTable activePieceTable, int preferredPageIndex)
			: this(view, (CYMENEX.IxriVik.Model.Note)activePieceTable.ContentType, preferredPageIndex) {
		}
		NoteBoxCaretDocumentLayoutPosition(RichEditView view, CYMENEX.IxriVik.Model.Note note, int preferredPageIndex)
			: base(view.DocumentLayout, note, DocumentLogPosition.Zero, preferredPageIndex) {
			Guard.ArgumentNotNull(view, "view");
			this.view = view;
		}
		/// <summary>
		/// Always the note's own piece table, whichever piece table was passed to the constructor.
		/// </summary>
		public override CYMENEX.IxriVik.Model.PieceTable PieceTable { get { return this.Note.PieceTable; } }
		internal RichEditView View { get { return view; } }
		protected internal override bool Update(PageCollection pages, DocumentLayoutDetailsLevel detailsLevel) {
			// A missing note means there is nothing to lay out, so both Update and IsValid return
			// false without asking the base class.
			if (Note == null)
				return false;
			return base.Update(pages, detailsLevel);
		}
		/// <summary>
		/// Completes formatting through the end of the paragraph that holds the run returned by
		/// GetReferencedRun. This makes the layout around the note's reference exist before the
		/// position is resolved.
		/// </summary>
		protected internal override void EnsureFormattingComplete() {
			CYMENEX.IxriVik.Model.TextRunBase textRunBase = this.Note.GetReferencedRun();
			System.Diagnostics.Debug.Assert(textRunBase != null);
			view.EnsureFormattingCompleteForLogPosition(textRunBase.Paragraph.EndLogPosition);
		}
		public override bool IsValid(DocumentLayoutDetailsLevel detailsLevel) {
			if (Note == null)
				return false;
			return base.IsValid(detailsLevel);
		}
	}
	#endregion
	#region FootnoteBoxCaretDocumentLayoutPosition
	public class FootnoteBoxCaretDocumentLayoutPosition : NoteBoxCaretDocumentLayoutPosition {
		public FootnoteBoxCaretDocumentLayoutPosition(RichEditView view, CYMENEX.IxriVik.Model.PieceTable activePieceTable, int preferredPageIndex)
			: base(view, activePieceTable, preferredPageIndex) {
		}
		/// <summary>
		/// Builds a fresh instance for the same note, view and preferred page, with the log
		/// position back at zero.
		/// </summary>
		protected internal override DocumentLayoutPosition CreateEmptyClone() {
			return new FootnoteBoxCaretDocumentLayoutPosition(this.View, Note.PieceTable, this.PreferredPageIndex);
		}
		/// <summary>
		/// Searches the page's footnote boxes for the current log position within the note's piece
		/// table.
		/// </summary>
		protected internal override NoteBox GetNoteBox(Page page) {
			return page.FindFootnoteBox(this.LogPosition, this.PieceTable);
		}
	}
	#endregion
	#region EndnoteBoxCaretDocumentLayoutPosition
	public class EndnoteBoxCaretDocumentLayoutPosition : NoteBoxCaretDocumentLayoutPosition {
		public EndnoteBoxCaretDocumentLayoutPosition(RichEditView view, CYMENEX.IxriVik.Model.PieceTable activePieceTable, int preferredPageIndex)
			: base(view, activePieceTable, preferredPageIndex) {
		}
		protected internal override DocumentLayoutPosition CreateEmptyClone() {
			return new EndnoteBoxCaretDocumentLayoutPosition(this.View, Note.PieceTable, this.PreferredPageIndex);
		}
		protected internal override NoteBox GetNoteBox(Page page) {
			// Searches the page's endnote boxes for the current log position within the note's
			// piece table.
			return page.FindEndnoteBox(this.LogPosition, this.PieceTable);
		}
	}
	#endregion
	#region ExplicitFootnoteBoxCaretPosition
	/// <summary>
	/// Caret fixed to one log position in a footnote rather than one resolved through layout; it
	/// reports box-bounds positioning.
	/// </summary>
	public class ExplicitFootnoteBoxCaretPosition : NoteCaretPosition {
		readonly DocumentLogPosition logPosition;
		public ExplicitFootnoteBoxCaretPosition(RichEditView view, CYMENEX.IxriVik.Model.PieceTable pieceTable, DocumentLogPosition logPosition, int preferredPageIndex)
			: base(view, preferredPageIndex, pieceTable) {
			// Clamps the requested position to the range from zero to the end of the model's
			// active piece table, not the piece table passed in. With an end of 40, a request of
			// 55 is stored as 40.
			this.logPosition = Algorithms.Max(DocumentLogPosition.Zero, Algorithms.Min(DocumentModel.ActivePieceTable.DocumentEndLogPosition, logPosition));
		}
		protected internal override DocumentLogPosition LogPosition { get { return this.logPosition; } }
		protected internal override DocumentLogPosition VirtualLogPosition { get { return this.logPosition; } }
		protected internal override CYMENEX.IxriVik.Model.CaretPositionType CaretPositionType { get { return CYMENEX.IxriVik.Model.CaretPositionType.BoxBounds; } }
		/// <summary>
		/// Returning false keeps the fixed caret from reusing the previous box bounds during a
		/// position update.
		/// </summary>
		protected internal override bool UpdatePositionTrySetUsePreviousBoxBounds(DocumentLayoutDetailsLevel detailsLevel) {
			return false;
		}
		internal override NoteBoxCaretPositionHelper CreateNoteBoxCaretPositionHelper(CYMENEX.IxriVik.Model.PieceTable pieceTable) {
			return new FootnoteBoxCaretPositionHelper(pieceTable);
		}
	}
	#endregion
	#region ExplicitEndnoteBoxCaretPosition
	/// <summary>
	/// Endnote counterpart of ExplicitFootnoteBoxCaretPosition, with the same clamping and
	/// box-bounds behaviour.
	/// </summary>
	public class ExplicitEndnoteBoxCaretPosition : NoteCaretPosition {
		readonly DocumentLogPosition logPosition;
		public ExplicitEndnoteBoxCaretPosition(RichEditView view, CYMENEX.IxriVik.Model.PieceTable pieceTable, DocumentLogPosition logPosition, int preferredPageIndex)
			: base(view, preferredPageIndex, pieceTable) {
			this.logPosition = Algorithms.Max(DocumentLogPosition.Zero, Algorithms.Min(DocumentModel.ActivePieceTable.DocumentEndLogPosition, logPosition));
		}
		protected internal override DocumentLogPosition LogPosition { get { return this.logPosition; } }
		protected internal override DocumentLogPosition VirtualLogPosition { get { return this.logPosition; } }
		protected internal override CYMENEX.IxriVik.Model.CaretPositionType CaretPositionType { get { return CYMENEX.IxriVik.Model.CaretPositionType.BoxBounds; } }
		protected internal override bool UpdatePositionTrySetUsePreviousBoxBounds(DocumentLayoutDetailsLevel detailsLevel) {
			return false;
		}
		internal override NoteBoxCaretPositionHelper CreateNoteBoxCaretPositionHelper(CYMENEX.IxriVik.Model.PieceTable pieceTable) {
			return new EndnoteBoxCaretPositionHelper(pieceTable);
		}
	}
	#endregion
}
