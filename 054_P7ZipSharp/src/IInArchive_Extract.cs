using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    /// <summary>
    /// indices holds numItems entries, or is null for every item.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate HRESULT IInArchive_Extract(
        IntPtr inArchive,
        [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] uint[] indices,
        uint numItems,
        int testMode,
        IntPtr extractCallback
        );
}
