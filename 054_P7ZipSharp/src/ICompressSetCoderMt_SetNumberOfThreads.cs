/*
 * Cdecl delegate form of SetNumberOfThreads: object pointer, then the thread count.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate HRESULT ICompressSetCoderMt_SetNumberOfThreads(
        IntPtr compressSetCoderMt,
        uint numThreads
        );
}
