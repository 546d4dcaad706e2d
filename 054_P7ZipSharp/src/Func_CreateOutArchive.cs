/*
 * Signature for a parameterless factory returning an unmanaged pointer.
 */
using System;

namespace P7ZipSharp
{
    public delegate IntPtr Func_CreateOutArchive();
}
