/*
 * Cdecl delegate for GetDigestSize, returning the digest length as uint.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate uint IHasher_GetDigestSize(IntPtr hasher);
}
