/*
 * Base contract for formatting queued notes, clearing invalidated content from a position, and
 * resetting.
 */
namespace CYMENEX.IxriVik.Layout.Engine {
	public interface INoteController {
		bool EmptyFormattingQueue { get; }
		QueuedNotesFormatResult Format();
		void ClearInvalidatedContent(FormatterPosition from);
		void Reset();
	}
}
