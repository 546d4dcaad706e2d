/*
 * GDI font output precision, defining only the default value 0.
 */
namespace CYMENEX.Pdf.Interop
{
    internal enum FontOutputPrecision
    {
        OUT_DEFAULT_PRECIS = 0,
    }
}
