using System;
using System.Runtime.InteropServices;

namespace P7ZipSharp
{
    // PROPVARIANT specifically for Unmanaged2Managed
    // if managed code returns a PROPVARIANT, the garbage collector will attempt to remove the variant itself
    // the calling C++ code will also attempt to to clear the variant, which will cause a runtime error because GC have been already free memory where BSTR point to
    // so a BSTR returned from managed code must come from MyWindows.SysAllocBSTR (native heap)
    [StructLayout(LayoutKind.Explicit)]
    public struct U2M_PROPVARIANT
    {
        /// <summary>
        /// Four ushorts make eight bytes, so bstrVal starts at offset 8 as a native PROPVARIANT
        /// expects.
        /// </summary>
        public struct VariantType
        {
            public ushort type;
            /// <summary>
            /// Padding only, kept so the managed layout matches the native one.
            /// </summary>
            ushort wReserved1, wReserved2, wReserved3;
        }
        /// <summary>
        /// The type tag; it says which union member below holds the value.
        /// </summary>
        [FieldOffset(0)] public VARTYPE vt;
        [FieldOffset(2)] public ushort wReserved1;
        [FieldOffset(4)] public ushort wReserved2;
        [FieldOffset(6)] public ushort wReserved3;

        // BSTR when vt == VT_BSTR
        // cast to C++ wchar_t will work because it is implicitely cast to IntPtr and then do a C-style cast
        [FieldOffset(8)] public IntPtr bstrVal;
        [FieldOffset(8)] public byte bVal;
        [FieldOffset(8)] public short boolVal;
        [FieldOffset(8)] public uint ulVal;
        [FieldOffset(8)] public LARGE_INTEGER hVal;
        [FieldOffset(8)] public ULARGE_INTEGER uhVal;
        [FieldOffset(8)] public FILETIME filetime;
    }
}
