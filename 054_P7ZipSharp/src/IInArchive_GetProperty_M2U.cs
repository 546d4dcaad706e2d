using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    /// <summary>
    /// Use this form when managed code fills the variant for native code.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate HRESULT IInArchive_GetProperty_M2U(
        IntPtr inArchive,
        uint index,
        uint propID,
        out M2U_PROPVARIANT prop
        );
}
