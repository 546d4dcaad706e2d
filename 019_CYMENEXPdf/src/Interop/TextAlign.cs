/*
 * GDI text alignment value; TA_BASELINE anchors text at its baseline.
 */
namespace CYMENEX.Pdf.Interop
{
    internal enum TextAlign
    {
        TA_BASELINE = 0x0018,
    }
}
