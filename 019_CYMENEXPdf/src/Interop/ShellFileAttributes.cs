/*
 * File attribute value for shell queries, defining only FILE_ATTRIBUTE_NORMAL (0x80).
 */
namespace CYMENEX.Pdf.Interop
{
    internal enum ShellFileAttributes
    {
        FILE_ATTRIBUTE_NORMAL = 0x00000080,
    }
}
