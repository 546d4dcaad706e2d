/*
 * GDI graphics mode value; GM_ADVANCED (2) enables world transforms.
 */
namespace CYMENEX.Pdf.Interop
{
    internal enum GraphicsMode
    {
        GM_ADVANCED = 2,
    }
}
