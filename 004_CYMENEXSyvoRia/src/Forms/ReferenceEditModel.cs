/*
 * Form parameters for reference editing that pass the control to FormControllerParameters and add
 * no members.
 */
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.Numbers;

namespace CYMENEX.SyvoRia.Forms {
	#region ReferenceEditModel
	public class ReferenceEditModel : FormControllerParameters {
		public ReferenceEditModel(ISpreadsheetControl control) : base(control) {
		}
	}
    #endregion
}
