/*
 * Base for form controller parameter types: the internal constructor rejects a null spreadsheet
 * control, which Control then exposes read-only.
 */
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Forms {
	public abstract class FormControllerParameters {
		readonly ISpreadsheetControl control;

		internal FormControllerParameters(ISpreadsheetControl control) {
			Guard.ArgumentNotNull(control, "control");
			this.control = control;
		}

		public ISpreadsheetControl Control { get { return control; } }
	}
}
