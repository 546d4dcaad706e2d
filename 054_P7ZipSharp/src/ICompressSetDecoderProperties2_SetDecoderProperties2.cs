/*
 * Cdecl delegate form of SetDecoderProperties2: object pointer, data pointer, byte count.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate HRESULT ICompressSetDecoderProperties2_SetDecoderProperties2(
        IntPtr compressSetDecoderProperties2,
        IntPtr data,
        uint size
    );
}
