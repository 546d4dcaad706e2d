/*
 * Carries paste options and a paste source, both settable, plus a read-only flag for simple paste.
 */
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Commands {
	#region IPasteSelectionParameters
	public interface IPasteSelectionParameters {
		ModelPasteSpecialOptions PasteOptions { get; set; }
		ISpreadsheetPasteSource PasteSource { get; set; }
		bool IsSimplePasteSelectionCommand { get; }
	}
	#endregion
}
