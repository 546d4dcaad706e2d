/*
 * Cdecl GetProperty delegate variant whose out value uses the U2M_PROPVARIANT layout with typed
 * union members.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate HRESULT ICompressCodecsInfo_GetProperty_U2M(
        IntPtr compressCodecsInfo,
        uint index,
        uint propID,
        out U2M_PROPVARIANT value
        );
}
