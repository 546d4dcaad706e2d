/*
 * Like Func_GetHandlerProperty, but for the entry at a given index.
 */
namespace P7ZipSharp
{
    public delegate int Func_GetHandlerProperty2(uint index, uint propID, out U2M_PROPVARIANT value);
}
