/*
 * GDI background mode value; only TRANSPARENT (1) is defined.
 */
namespace CYMENEX.Pdf.Interop
{
    internal enum BackgroundMode
    {
        TRANSPARENT = 1
    }
}
