using CYMENEX.Pdf.Native;

namespace CYMENEX.Pdf.Drawing
{
    /// <summary>
    /// Represents controller of the PdfLineAnnotation.
    /// </summary>
    public class PdfLineAnnotationController: PdfMarkupAnnotationController<PdfLineAnnotationState>
    {
        #region Construction

        /// <summary>
        /// Represents constructor of PdfLineAnnotationController object
        /// </summary>
        /// <param name="page">
        /// Link to IPdfPageController object
        /// </param>
        /// <param name="annotationState">
        /// Link to PdfLineAnnotationState object
        /// </param>
        public PdfLineAnnotationController(IPdfPageController page, PdfLineAnnotationState annotationState): 
            base(page, annotationState,true)
        {}
        #endregion
    }
}
