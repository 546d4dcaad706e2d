/*
 * Binds SetKey at slot 0 and SetInitVector at slot 1. Each passes a managed byte array together
 * with a separate size, so size must not exceed the array's length, as nothing here compares the
 * two.
 */
using System;

namespace P7ZipSharp;

public class ICryptoProperties_Wrapper
    : IUnknown_Wrapper, ICryptoProperties
{
    private readonly ICryptoProperties_SetKey _setKey;
    
    private readonly ICryptoProperties_SetInitVector _setInitVector;

    public ICryptoProperties_Wrapper(IntPtr thisPtr) : base(thisPtr, 2)
    {
        _setKey = GetInterfaceMethod<ICryptoProperties_SetKey>(0);
        _setInitVector = GetInterfaceMethod<ICryptoProperties_SetInitVector>(1);
    }

    public HRESULT SetKey(byte[] data, uint size)
    {
        return _setKey(ThisPtr, data, size);
    }

    public HRESULT SetInitVector(byte[] data, uint size)
    {
        return _setInitVector(ThisPtr, data, size);
    }
}
