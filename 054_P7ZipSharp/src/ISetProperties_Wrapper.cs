/*
 * Sends named properties to the native SetProperties method at slot 0. names and values are paired
 * by position, and numProps tells native code how many pairs to read, so both arrays need at least
 * that many entries.
 */
using System;
using System.Runtime.InteropServices;

namespace P7ZipSharp;

public class ISetProperties_Wrapper
    : IUnknown_Wrapper, ISetProperties
{
    private readonly ISetProperties_SetProperties_M2U _setProperties;

    public ISetProperties_Wrapper(IntPtr thisPtr) : base(thisPtr, 1)
    {
        _setProperties = GetInterfaceMethod<ISetProperties_SetProperties_M2U>(0);
    }

    public HRESULT SetProperties([MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPWStr)] string[] names, M2U_PROPVARIANT[] values, uint numProps)
    {
        return _setProperties(ThisPtr, names, values, numProps);
    }
}
