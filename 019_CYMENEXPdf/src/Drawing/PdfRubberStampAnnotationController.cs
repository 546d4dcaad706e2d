using CYMENEX.Pdf.Native;

namespace CYMENEX.Pdf.Drawing
{
    /// <summary>
    /// Represents controller of the PdfRubberStampAnnotation.
    /// </summary>
    public class PdfRubberStampAnnotationController:PdfMarkupAnnotationController
    {
        #region Construction

        /// <summary>
        /// Represents constructor of PdfRubberStampAnnotationController object
        /// </summary>
        /// <param name="page">
        /// Link to IPdfPageController object
        /// </param>
        /// <param name="annotationState">
        /// Link to MarkupAnnotationState object
        /// </param>
        /// <param name="canDrag">
        /// Indicates whether it's possible to move or retail the current annotation
        /// </param>
        protected internal PdfRubberStampAnnotationController(IPdfPageController page, IPdfMarkupAnnotationState annotationState,bool canDrag): 
            base(page, annotationState,canDrag)
        { }
        #endregion
    }
}
