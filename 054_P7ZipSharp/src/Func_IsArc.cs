/*
 * Signature examining size bytes at pointer p and returning a uint result.
 */
using System;

namespace P7ZipSharp
{
    public delegate uint Func_IsArc(IntPtr p, uint size);
}
