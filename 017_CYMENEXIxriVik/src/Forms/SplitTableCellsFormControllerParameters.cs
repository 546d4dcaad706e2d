/*
 * Carries split-cell settings to a form along with the control; the settings pass through
 * Guard.ArgumentNotNull before they are stored.
 */
using CYMENEX.Utils;
using CYMENEX.IxriVik.Commands;

namespace CYMENEX.IxriVik.Forms {
	public class SplitTableCellsFormControllerParameters : FormControllerParameters {
		readonly SplitTableCellsParameters parameters;
		internal SplitTableCellsFormControllerParameters(IRichEditControl control, SplitTableCellsParameters parameters)
			: base(control) {
			Guard.ArgumentNotNull(parameters, "parameters");
			this.parameters = parameters;
		}
		internal SplitTableCellsParameters Parameters { get { return parameters; } }
	}
}
