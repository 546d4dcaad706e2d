/*
 * Marks objects that expose a read-only Formatting.
 */
namespace CYMENEX.Spreadsheet {
	public interface ISupportsFormatting {
		Formatting Formatting { get; }
	}
}
