/*
 * GDI font character set value, defining only DEFAULT_CHARSET (1).
 */
namespace CYMENEX.Pdf.Interop
{
    internal enum FontCharSet
    {
        DEFAULT_CHARSET = 1,
    }
}
