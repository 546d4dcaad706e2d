using System.Runtime.InteropServices;

namespace P7ZipSharp
{
    /// <summary>
    /// A signed 64-bit value, as the hVal member of a PROPVARIANT.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct LARGE_INTEGER
    {
        public long QuadPart;
    }

    /// <summary>
    /// An unsigned 64-bit value, as the uhVal member of a PROPVARIANT.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct ULARGE_INTEGER
    {
        public ulong QuadPart;
    }
}
