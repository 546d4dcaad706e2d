using CYMENEX.Pdf.Native;

namespace CYMENEX.Pdf.Drawing
{
    /// <summary>
    /// This class represents the controller for the button form fields (checkboxes and radio buttons).
    /// </summary>
    public class PdfButtonAnnotationController: PdfWidgetAnnotationController
    {
        /// <summary>
        /// Construction
        /// </summary>
        /// <param name="pageController">
        /// The base PdfPageController class object.
        /// </param>
        /// <param name="widgetState">
        /// The base PdfWidgetAnnotationState class object.
        /// </param>
        public PdfButtonAnnotationController(IPdfPageController pageController, 
            PdfWidgetAnnotationState widgetState): 
            base(pageController, widgetState)
        {}

        /// <summary>
        /// Reacts to the mouse click.
        /// </summary>
        protected override void OnClick()
        {
            // The base reaction runs first so the field state is changed only after the inherited
            // click handling.
            base.OnClick();
            Click();
        }

        /// <summary>
        /// Reacts to the mouse button up.
        /// </summary>
        /// <param name="action">
        /// Current action.
        /// </param>
        protected override void OnMouseUp(PdfMouseAction action)
        {
            // Only the left button changes the field; other buttons get just the base handling.
            base.OnMouseUp(action);
            if (action.Button == PdfMouseButton.Left)
                Click();
        }

        /// <summary>
        /// Changes the button form field state after clicking.
        /// </summary>
        private void Click()
        {
            // Read-only fields ignore clicks; the radios-in-unison flag decides between radio and
            // checkbox behaviour.
            if (!ReadOnly)
                if (!AnnotationState.FormField.Flags.HasFlag(PdfInteractiveFormFieldFlags.InRadiosInUnison))
                    ChangeCheckBoxState();
                else
                    ChangeRadioButtonState();
        }

        /// <summary>
        /// Changes the state of the current checkbox.
        /// </summary>
        private void ChangeCheckBoxState()
        {
            // The form field is assumed to be a button field; another field type makes this cast
            // throw.
            PdfButtonFormField ff = (PdfButtonFormField)AnnotationState.FormField;
            string state = ff.State;
            // A null, empty or any state other than the on state turns the box on; only the on
            // state turns it off.
            AnnotationState.SetValue(
                string.IsNullOrEmpty(state) || state != ff.OnState ?
                    ff.OnState : "Off");
        }
        
        /// <summary>
        /// Changes the state of the current radio button.
        /// </summary>
        private void ChangeRadioButtonState()
        {
            string onState = ((PdfButtonFormField)AnnotationState.FormField).OnState;

            // Clicking a radio option that is already on does nothing, so a radio can never be
            // switched off by clicking.
            if (AnnotationState.Annotation.AppearanceName != onState)
                AnnotationState.SetValue(onState);
        }
    }
}
