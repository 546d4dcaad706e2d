/*
 * Cdecl delegate for Filter; its result is a raw uint, not an HRESULT.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate uint ICompressFilter_Filter
    (
        IntPtr compressFilter,
        IntPtr data,
        uint size
    );
}
