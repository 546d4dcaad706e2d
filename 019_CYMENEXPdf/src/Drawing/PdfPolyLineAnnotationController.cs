using CYMENEX.Pdf.Native;

namespace CYMENEX.Pdf.Drawing
{
    /// <summary>
    /// Represents controller of the PdfPolyLineAnnotation.
    /// </summary>
    public class PdfPolyLineAnnotationController:PdfMarkupAnnotationController<PdfPolyLineAnnotationState>
    {
        #region Construction
        /// <summary>
        /// Represents constructor of PdfPolyLineAnnotationController object
        /// </summary>
        /// <param name="page">
        /// Link to IPdfPageController object
        /// </param>
        /// <param name="annotationState">
        /// Link to PdfPolyLineAnnotationState object
        /// </param>
        public PdfPolyLineAnnotationController(IPdfPageController page, PdfPolyLineAnnotationState annotationState):
            base(page, annotationState,true)
        {}

        #endregion
    }
}
