/*
 * Cdecl delegate form of GetSubStreamSize, with the object pointer added as first argument.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate HRESULT ICompressGetSubStreamSize_GetSubStreamSize(
        IntPtr compressGetSubStreamSize,
        ulong subStream,
        out ulong value);
}
