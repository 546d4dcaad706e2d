/*
 * Cdecl form of IOutStream.SetSize, taking the stream object pointer and the new size.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate HRESULT IOutStream_SetSize(
        IntPtr outStream,
        ulong newSize
        );
}
