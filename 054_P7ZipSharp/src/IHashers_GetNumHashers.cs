using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    /// <summary>
    /// Returns the count directly, not an HRESULT.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate uint IHashers_GetNumHashers(
        IntPtr hashers
        );
}
