/*
 * Cdecl signature for a void call taking only an object pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace P7ZipSharp
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void DtorStub(IntPtr self);
}
