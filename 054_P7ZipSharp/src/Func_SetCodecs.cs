/*
 * Cdecl signature handing over a codecs-info object pointer, returning an int.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate int Func_SetCodecs(IntPtr compressCodecsInfo);
}
