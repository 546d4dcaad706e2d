/*
 * Cdecl signature reading an NMethodPropID property of the method at an index.
 */
using System.Runtime.InteropServices;

namespace P7ZipSharp
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate int Func_GetMethodProperty(uint index, NMethodPropID propID, out U2M_PROPVARIANT value);

}
