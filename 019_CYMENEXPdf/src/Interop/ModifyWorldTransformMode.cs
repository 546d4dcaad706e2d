/*
 * GDI world-transform modification mode; MWT_IDENTITY (1) resets the transform to identity.
 */
namespace CYMENEX.Pdf.Interop
{
    internal enum ModifyWorldTransformMode
    {
        MWT_IDENTITY = 1,
    }
}
