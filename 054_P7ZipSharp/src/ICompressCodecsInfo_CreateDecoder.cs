/*
 * Cdecl delegate form of CreateDecoder; iid goes by reference and the decoder pointer comes back
 * out.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate HRESULT ICompressCodecsInfo_CreateDecoder(
        IntPtr compressCodecsInfo,
        uint index,
        ref Guid iid,
        out IntPtr decoder
        );
}
