/*
 * Cdecl signature creating an encoder by index; the object comes back through outObject.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate int Func_CreateEncoder(uint index, ref Guid iid, out IntPtr outObject);
}
