using CYMENEX.Pdf.Native;

namespace CYMENEX.Pdf.Drawing
{
    /// <summary>
    /// Represents controller of the PdfPolygonAnnotation.
    /// </summary>
    public class PdfPolygonAnnotationController:PdfMarkupAnnotationController<PdfPolygonAnnotationState>
    {
        #region Construction
        /// <summary>
        /// Represents constructor of PdfPolygonAnnotationController object
        /// </summary>
        /// <param name="page">
        /// Link to IPdfPageController object
        /// </param>
        /// <param name="annotationState">
        /// Link to PdfPolygonAnnotationState object
        /// </param>
        public PdfPolygonAnnotationController(IPdfPageController page, PdfPolygonAnnotationState annotationState)
            : base(page, annotationState,true)
        {
        }
        #endregion
    }
}
