/*
 * Cdecl delegate form of SetOutStreamSize; the size goes by reference, so native code receives its
 * address.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate HRESULT ICompressSetOutStreamSize_SetOutStreamSize(
        IntPtr compressSetOutStreamSize,
        ref ulong outSize
    );
}
