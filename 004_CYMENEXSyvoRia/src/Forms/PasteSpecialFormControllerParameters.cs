/*
 * Bundles a spreadsheet control with the PasteSpecialInfo for a paste-special form; the base
 * constructor null-checks the control, this one null-checks the info, and both are exposed
 * read-only.
 */
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Forms {
	public class PasteSpecialFormControllerParameters : FormControllerParameters {
		readonly PasteSpecialInfo pasteSpecialInfo;
		public PasteSpecialFormControllerParameters(ISpreadsheetControl control, PasteSpecialInfo pasteSpecialInfo) : base(control) {
			Guard.ArgumentNotNull(pasteSpecialInfo, "pasteSpecialInfo");
			this.pasteSpecialInfo = pasteSpecialInfo;
		}
		public PasteSpecialInfo PasteSpecialInfo { get { return pasteSpecialInfo; } }
	}
}
