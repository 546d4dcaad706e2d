using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    /// <summary>
    /// Use this form when native code fills the variant.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate HRESULT IInArchive_GetArchiveProperty_U2M(
        IntPtr inArchive,
        uint propID,
        out U2M_PROPVARIANT prop
        );
}
