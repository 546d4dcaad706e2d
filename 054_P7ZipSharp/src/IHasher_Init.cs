/*
 * Cdecl delegate for Init, taking only the hasher pointer.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void IHasher_Init(IntPtr hasher);
}
