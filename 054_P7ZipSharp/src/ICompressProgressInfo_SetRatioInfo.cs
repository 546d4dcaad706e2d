/*
 * Cdecl delegate form of SetRatioInfo; both sizes remain raw pointers.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate HRESULT ICompressProgressInfo_SetRatioInfo(
        IntPtr compressProgressInfo,
        IntPtr inSize,
        IntPtr outSize
        );
}
