/*
 * Binds the native CryptoGetTextPassword method at slot 0. The password comes back as a raw
 * pointer, so any reading or releasing of it happens outside this wrapper.
 */
using System;

namespace P7ZipSharp;

public class ICryptoGetTextPassword_Wrapper
    : IUnknown_Wrapper, ICryptoGetTextPassword
{
    private readonly ICryptoGetTextPassword_CryptoGetTextPassword _cryptoGetTextPassword;

    public ICryptoGetTextPassword_Wrapper(IntPtr thisPtr) : base(thisPtr, 1)
    {
        _cryptoGetTextPassword = GetInterfaceMethod<ICryptoGetTextPassword_CryptoGetTextPassword>(0);
    }

    public HRESULT CryptoGetTextPassword(out IntPtr password)
    {
        return _cryptoGetTextPassword(ThisPtr, out password);
    }
}
