namespace CYMENEX.Pdf.Drawing {
    using CYMENEX.Pdf.Native;

    /// <summary>
    /// Represents the annotation controller that manages widget annotations.
    /// </summary>
    public class PdfWidgetAnnotationController : PdfAnnotationController<PdfWidgetAnnotationState> {
        /// <summary>
        /// Gets a value indicating whether the tab stop should be accepted.
        /// </summary>
        /// <value>
        /// <see langword="true"/> if the tab stop should be accepted; otherwise, <see langword="false"/>.
        /// </value>
        public override bool AcceptTabStop => AnnotationState.Visible && !AnnotationState.ReadOnly;

        /// <summary>
        /// Gets a value indicating whether the annotation is read-only.
        /// </summary>
        /// <value>
        /// <see langword="true"/> if the annotation is read-only; otherwise, <see langword="false"/>.
        /// </value>
        protected bool ReadOnly => AnnotationState.ReadOnly || DocumentController.ViewerController.ReadOnly;

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfWidgetAnnotationController" /> class.
        /// </summary>
        /// <param name="pageController">The page controller.</param>
        /// <param name="widgetState">State of the widget.</param>
        public PdfWidgetAnnotationController(IPdfPageController pageController, PdfWidgetAnnotationState widgetState) : base(pageController, widgetState) {
            // Do nothing
        }

        /// <summary>
        /// Called when a mouse button is no longer pressed.
        /// </summary>
        /// <param name="action">The mouse action.</param>
        protected override void OnMouseUp(PdfMouseAction action) {
            base.OnMouseUp(action);

            // Only a left-button release that lands inside this widget, on this widget's own page,
            // runs the linked action; releasing after dragging off the widget does nothing.
            if(action.DocumentPosition.PageIndex == PageIndex && Contains(action.DocumentPosition.Point) && action.Button == PdfMouseButton.Left)
                DocumentController.ExecuteInteractiveOperation(AnnotationState.InteractiveOperation);
        }

        /// <summary>
        /// Called when the control is clicked.
        /// </summary>
        protected override void OnClick() {
            // Base handling runs first, then the linked action runs with no position or button
            // check, since a click has already been resolved to this widget.
            base.OnClick();

            DocumentController.ExecuteInteractiveOperation(AnnotationState.InteractiveOperation);
        }

        /// <summary>
        /// Called when the annotation has been focused.
        /// </summary>
        protected override void OnGotFocus() {
            base.OnGotFocus();
            
            // Reports the full name of the linked form field, so FormField must be non-null for
            // every widget that can take focus.
            DocumentController.ViewerController.RaiseFormFieldGotFocus(AnnotationState.FormField.FullName);
        }

        /// <summary>
        /// Called when the annotation has lost focus.
        /// </summary>
        protected override void OnLostFocus() {
            base.OnLostFocus();
            
            // Pairs with the got-focus report, using the same field name so listeners can match
            // the two events.
            DocumentController.ViewerController.RaiseFormFieldLostFocus(AnnotationState.FormField.FullName);
        }
    }
}
