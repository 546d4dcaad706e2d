/*
 * Holds small interop value types used by the nearby COM interfaces: storage access modes, and
 * wrappers for 64-bit integers and arrays.
 */
using System.Runtime.InteropServices;

namespace CYMENEX.Dialogs.Core.Base.ComInterfaces
{
    public enum STGM
    {
        STGM_READ = 0x00000000,

        STGM_WRITE = 0x00000001,

        STGM_READWRITE = 0x00000002
    }


    /// <summary>
    /// Explicit layout overlays QuadPart on the two 32-bit halves. On a little-endian machine,
    /// QuadPart 0x0000000100000002 reads as Low 2 and High 1.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    internal struct LARGE_INTEGER
    {
        [FieldOffset(0)]
        public uint Low1;

        [FieldOffset(4)]
        public uint High1;

        [FieldOffset(0)]
        public uint Low2;

        [FieldOffset(4)]
        public uint High2;

        [FieldOffset(0)]
        public ulong QuadPart;
    }


    internal struct ULARGE_INTEGER
    {
        public ulong QuadPart;
    }


    internal struct VARIANT
    {
        public PROPVARIANT tagVar;

        public uint decVal;
    }


    internal struct OLEMENUGROUPWIDTHS
    {
        /// <summary>
        /// Marshals inline as six 32-bit values, 24 bytes in all.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public uint[] width;
    }


    internal struct PROPARRAY
    {
        internal uint cElems;

        internal System.IntPtr pElems;
    }
}
