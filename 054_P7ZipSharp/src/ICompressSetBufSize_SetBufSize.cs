/*
 * Cdecl delegate forms of the two ICompressSetBufSize methods, each taking the object pointer, a
 * stream index and a size.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate HRESULT ICompressSetBufSize_SetInBufSize(
        IntPtr compressSetBufSize,
        uint streamIndex,
        uint size
        );
    /// <summary>
    /// Output-side counterpart, with the same argument order as the input one.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate HRESULT ICompressSetBufSize_SetOutBufSize(
        IntPtr compressSetBufSize,
        uint streamIndex,
        uint size
        );
}
