/*
 * Adds a suppression switch and per-row note queuing to the note controller.
 */
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Layout.Engine {
	public interface IFootnoteController : INoteController {
		bool SuppressFormatting { get; set; }
		void AddNotesToFormattingQueue(Row row, SectionIndex noteSectionIndex);
	}
}
