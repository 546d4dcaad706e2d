/*
 * Cdecl signature returning a hashers pointer through its out parameter.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate int Func_GetHashers(out IntPtr hashers);
}
