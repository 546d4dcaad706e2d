/*
 * Cdecl delegate form of SetFinishMode: object pointer, then the mode.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate HRESULT ICompressSetFinishMode_SetFinishMode(
        IntPtr compressSetFinishMode,
        uint finishMode
        );
}
