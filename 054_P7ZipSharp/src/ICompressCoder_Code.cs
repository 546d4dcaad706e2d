/*
 * Cdecl delegate form of ICompressCoder.Code: object pointer, input and output streams, two size
 * pointers and a progress pointer.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate HRESULT ICompressCoder_Code
    (
        IntPtr compressCoder,
        IntPtr inStream,
        IntPtr outStream,
        IntPtr inSize,
        IntPtr outSize,
        IntPtr progress
    );
}
