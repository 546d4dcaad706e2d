/*
 * Gives formatters one shared view of the document being laid out: its layout, model and piece
 * table, the layouts for floating objects, paragraph frames, floating tables and notes, and the
 * page, area, column and row currently being formatted.
 */
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Layout.Engine {
	#region IDocumentFormattingContext
	public interface IDocumentFormattingContext {
		DocumentLayout DocumentLayout { get; }
		DocumentModel DocumentModel { get; }
		PieceTable PieceTable { get; }
		FloatingObjectsLayout DrawingObjectsLayout { get; set; }
		ParagraphFramesLayout ParagraphFramesLayout { get; set; }
		FloatingTablesLayout FloatingTablesLayout { get; set; }
		NotesLayout FootnotesLayout { get; set; }
		/// <summary>
		/// Read-only here, unlike FootnotesLayout.
		/// </summary>
		NotesLayout EndnotesLayout { get; }
		int PageCount { get; }
		WordCompatibilityMode CompatibilityMode { get; }
		Page CurrentPage { get; }
		PageArea CurrentPageArea { get; }
		Column CurrentColumn { get; set; }
		Row CurrentRow { get; set; }
		bool IsPreviousPageContainsNotesOnly();
		void ClearFootnotesLayoutAndRestorePage(FormatterPosition pos, Page page);
		void ClearEndnotesLayoutAndRestorePage(FormatterPosition pos, Page page);
		Page GetCurrentlyFormattingPage();
	}
	#endregion
}
