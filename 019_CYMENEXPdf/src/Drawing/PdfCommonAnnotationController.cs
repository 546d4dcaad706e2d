using CYMENEX.Pdf.Native;

namespace CYMENEX.Pdf.Drawing
{
    /// <summary>
    /// Represents controller of common annotations.
    /// </summary>
    public class PdfCommonAnnotationController: PdfAnnotationController<IPdfAnnotationState>
    {
        #region Construction
        /// <summary>
        /// Represents the basic constructor.
        /// </summary>
        /// <param name="pageController">
        /// Link to pdf page controller.
        /// </param>
        /// <param name="state">
        /// Link to annotation state.
        /// </param>
        public PdfCommonAnnotationController(IPdfPageController pageController, IPdfAnnotationState state): 
            base(pageController, state)
        {}
        #endregion
    }
}
