/*
 * Signature reading one property by ID into a U2M_PROPVARIANT, returning an int.
 */
namespace P7ZipSharp
{
    public delegate int Func_GetHandlerProperty(uint propID, out U2M_PROPVARIANT value);
}
