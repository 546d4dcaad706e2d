using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    /// <summary>
    /// Use this form when managed code passes the values to native code.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate HRESULT ISetProperties_SetProperties_M2U(
        IntPtr setProperties,
        [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPWStr)] string[] names,
        M2U_PROPVARIANT[] values,
        uint numProps
        );
}
