/*
 * Exposes a single parameterless Copy operation.
 */
namespace CYMENEX.Spreadsheet {
	public interface IClipboardManager {
		void Copy();
	}
}
