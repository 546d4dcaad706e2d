/*
 * Unmanaged signature for calling IHashers.GetHasherProp through a native interface pointer; the
 * callee fills prop in place.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate HRESULT IHashers_GetHasherProp(
        IntPtr hashers,
        uint index,
        uint propID,
        ref U2M_PROPVARIANT prop
        );
}
