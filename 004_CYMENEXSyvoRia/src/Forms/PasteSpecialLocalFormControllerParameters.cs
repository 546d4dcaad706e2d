/*
 * Bundles a spreadsheet control, null-checked by the base constructor, with paste-special options
 * that are stored as given without a null check, so PasteSpecialOptions may be null.
 */
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Forms {
    public class PasteSpecialLocalFormControllerParameters : FormControllerParameters {
        readonly ModelPasteSpecialOptions pasteSpecialOptions;

        public PasteSpecialLocalFormControllerParameters(ISpreadsheetControl control, ModelPasteSpecialOptions pasteSpecialOptions) : base(control) {
            this.pasteSpecialOptions = pasteSpecialOptions;
        }
        public ModelPasteSpecialOptions PasteSpecialOptions { get { return pasteSpecialOptions; } }
    }
}
