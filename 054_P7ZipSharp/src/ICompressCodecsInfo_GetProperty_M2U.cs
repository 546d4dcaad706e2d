/*
 * Cdecl GetProperty delegate variant whose out value uses the M2U_PROPVARIANT layout of raw union
 * bytes.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate HRESULT ICompressCodecsInfo_GetProperty_M2U(
        IntPtr compressCodecsInfo,
        uint index,
        uint propID,
        out M2U_PROPVARIANT value
        );
}
