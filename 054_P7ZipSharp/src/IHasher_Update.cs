/*
 * Cdecl delegate for Update, passing size bytes starting at data.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void IHasher_Update(IntPtr hasher, IntPtr data, uint size);
}
