/*
 * Cdecl delegate for Final, passing the hasher pointer and digest array.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void IHasher_Final(IntPtr hasher, byte[] digest);
}
