/*
 * Whether rendering targets on-screen viewing or printing.
 */
namespace CYMENEX.Pdf.Drawing
{
    public enum PdfRenderMode
    {
        View,
        Print
    }
}
