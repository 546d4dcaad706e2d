/*
 * Flow control for footnote content. It forbids rolling back to a column start when the paragraph
 * holding the note reference is the first row's paragraph in the first column of the last
 * non-empty page. Orphaned floating objects are never reported.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Layout.Engine {
	public class FootnoteFlowControlStrategy : IFlowControlStrategy {
		public FootnoteFlowControlStrategy(IDocumentFormattingContext parentContext, Paragraph paragraphWithNoteReference) {
			ParentContext = parentContext;
			ParagraphWithNoteReference = paragraphWithNoteReference;
		}
		IDocumentFormattingContext ParentContext { get; }
		Paragraph ParagraphWithNoteReference { get; }
		public bool CanRollbackToStartOfColumn(Page pageToRollback, Column columnToRollback) {
			Page lastNonEmptyPage = ParentContext.DocumentLayout.Pages.GetLastNonEmptyPage();
			Paragraph firstParagraph = lastNonEmptyPage.GetFirstColumn().Rows.First.Paragraph;
			return ParagraphWithNoteReference != firstParagraph;
		}
		public bool ContainsOrphanedObjects(Page page, Column column, int rollbackRowIndex) {
			return false;
		}
		public ILayoutRectangularFloatingObject FindMostTopOrphanedObject(Page page, RunIndex pageLastRunIndex) {
			return null;
		}
	}
}
