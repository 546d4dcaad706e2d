/*
 * Cdecl delegate form of SetInStream2: object pointer, stream index, stream pointer.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate HRESULT ICompressSetInStream2_SetInStream2(
        IntPtr compressSetInStream2,
        uint streamIndex,
        IntPtr inStream
        );
}
