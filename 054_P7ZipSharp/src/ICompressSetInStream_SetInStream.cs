/*
 * Cdecl delegate form of SetInStream: object pointer, then the input stream.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate HRESULT ICompressSetInStream_SetInStream(
        IntPtr compressSetInStream,
        IntPtr inStream
        );
}
