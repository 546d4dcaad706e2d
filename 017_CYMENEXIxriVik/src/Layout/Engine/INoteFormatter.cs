/*
 * Formats one note, which sits at a given formatter position, into a bound column; the formatter
 * can also be reset.
 */
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Layout.Engine {
	public interface INoteFormatter {
		Note Note { get; }
		FormatterPosition NotePosition { get; }
		NoteFormatResult Format(Column boundColumn);
		void Reset();
	}
}
