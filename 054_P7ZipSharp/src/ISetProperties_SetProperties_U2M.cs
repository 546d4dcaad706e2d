using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    /// <summary>
    /// Use this form when native code passes the values to managed code.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate HRESULT ISetProperties_SetProperties_U2M(
        IntPtr setProperties,
        [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPWStr, SizeParamIndex = 3)] string[] names,
        [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 3)] U2M_PROPVARIANT[] values,
        uint numProps
        );
}
