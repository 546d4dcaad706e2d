/*
 * Cdecl delegate form of ICompressCoder2.Code; each IntPtr array is marshaled as a native array
 * and paired with a separate uint count argument.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate HRESULT ICompressCoder2_Code
    (
        IntPtr compressCoder2,
        IntPtr[] inStreams,
        IntPtr[] inSizes,
        uint numInStreams,
        IntPtr[] outStreams,
        IntPtr[] outSizes,
        uint numOutStreams,
        IntPtr progress
    );
}
