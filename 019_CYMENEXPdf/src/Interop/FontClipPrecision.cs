/*
 * GDI font clipping precision, defining only the default value 0.
 */
namespace CYMENEX.Pdf.Interop
{
    internal enum FontClipPrecision
    {
        CLIP_DEFAULT_PRECIS = 0,
    }
}
