/*
 * GDI font quality values: default (0) and non-antialiased (3).
 */
namespace CYMENEX.Pdf.Interop
{
    internal enum FontQuality
    {
        DEFAULT_QUALITY = 0,
        NONANTIALIASED_QUALITY = 3
    }
}
