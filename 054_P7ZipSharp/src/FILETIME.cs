/*
 * Holds a 64-bit time as two 32-bit halves, low at offset 0 and high at offset 4, eight bytes in
 * all.
 */
using System;
using System.Runtime.InteropServices;

namespace P7ZipSharp
{
    [StructLayout(LayoutKind.Explicit, Pack = 4, Size = 8)]
    public struct FILETIME
    {
        [FieldOffset(0)] public UInt32 dwLowDateTime;
        [FieldOffset(4)] public UInt32 dwHighDateTime;
    }
}
