/*
 * Extends the shared note controller with endnote queue methods that work per section and per page
 * range.
 */
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Layout.Engine {
	public interface IEndnoteController : INoteController {
		void AddNotesToFormattingQueue(SectionIndex noteSectionIndex);
		void RestoreFormattingQueue(int startPageIndex, FormatterPosition end);
	}
}
