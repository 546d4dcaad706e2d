/*
 * Bundles the rich edit control and a table positioning controller for a dialog; both are set only
 * by the internal constructor and are read-only afterward.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Commands;


namespace CYMENEX.IxriVik.Forms {
    public class TablePositioningFormControllerParameters {
        #region Properties
        internal TablePositioningFormController Controller { get; }
        internal IRichEditControl RichEditControl { get; }
        #endregion
        internal TablePositioningFormControllerParameters(IRichEditControl control, TablePositioningFormController controller) {
            this.RichEditControl = control;
            this.Controller = controller;
        }
    }
}
