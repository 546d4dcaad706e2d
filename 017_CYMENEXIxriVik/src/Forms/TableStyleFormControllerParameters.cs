/*
 * Adds nothing to its base: the control and the table style to edit are passed straight to
 * TableStyleFormControllerParametersBase.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Forms {
    #region TableStyleFormControllerParameters
    public class TableStyleFormControllerParameters : TableStyleFormControllerParametersBase {
        public TableStyleFormControllerParameters(IRichEditControl control, TableStyle sourceStyle)
            : base(control, sourceStyle) { }
    }
    #endregion
}
