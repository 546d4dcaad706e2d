/*
 * Border styles an inline editor can draw: solid, dashed, beveled, inset or underline.
 */
namespace CYMENEX.Pdf.Native
{
    public enum PdfEditorBorderStyle
    {
        Solid,
        Dashed,
        Beveled,
        Inset,
        Underline
    }
}
