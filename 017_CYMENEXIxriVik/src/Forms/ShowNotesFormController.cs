/*
 * Lets a dialog edit the footnotes-area setting of a ShowNotesParameters object on a local copy:
 * the constructor copies the flag in through InitializeController, the form changes
 * ShowFootnotesArea freely, and only ApplyChanges writes it back to the shared parameters.
 */
using CYMENEX.Utils;
using CYMENEX.IxriVik.Commands;

namespace CYMENEX.IxriVik.Forms {
    #region ShowNotesFormControllerParameters
    public class ShowNotesFormControllerParameters : FormControllerParameters {
        readonly ShowNotesParameters parameters;
        internal ShowNotesFormControllerParameters(IRichEditControl control, ShowNotesParameters parameters)
            : base(control) {
            Guard.ArgumentNotNull(parameters, "parameters");
            this.parameters = parameters;
        }
        internal ShowNotesParameters Parameters { get { return parameters; } }
    }
    #endregion
    #region ShowNotesFormController
    public class ShowNotesFormController : FormController {
        readonly ShowNotesParameters sourceParameters;
        bool showFootnotesArea;
        public ShowNotesFormController(ShowNotesFormControllerParameters controllerParameters) {
            Guard.ArgumentNotNull(controllerParameters, "controllerParameters");
            this.sourceParameters = controllerParameters.Parameters;
            // InitializeController is virtual and runs from the constructor, so an override
            // executes before any derived constructor body.
            InitializeController();
        }
        #region Properties
        public ShowNotesParameters SourceParameters { get { return sourceParameters; } }
        public bool ShowFootnotesArea { get { return showFootnotesArea; } set { showFootnotesArea = value; } }
        #endregion
        protected internal virtual void InitializeController() {
            ShowFootnotesArea = SourceParameters.ShowFootnotesArea;
        }
        /// <summary>
        /// Until this runs, edits to ShowFootnotesArea leave SourceParameters untouched.
        /// </summary>
        public override void ApplyChanges() {
            this.SourceParameters.ShowFootnotesArea = ShowFootnotesArea;
        }
    }
    #endregion
}
