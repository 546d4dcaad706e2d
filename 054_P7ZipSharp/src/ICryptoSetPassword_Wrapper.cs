/*
 * Forwards password bytes and their count to the native CryptoSetPassword method at interface slot
 * 0. The array and size are passed unchecked, and the HRESULT is returned.
 */
using System;

namespace P7ZipSharp;

public class ICryptoSetPassword_Wrapper
    : IUnknown_Wrapper, ICryptoSetPassword
{
    private readonly ICryptoSetPassword_CryptoSetPassword _cryptoSetPassword;

    public ICryptoSetPassword_Wrapper(IntPtr thisPtr) : base(thisPtr, 1)
    {
        _cryptoSetPassword = GetInterfaceMethod<ICryptoSetPassword_CryptoSetPassword>(0);
    }

    public HRESULT CryptoSetPassword(byte[] data, uint size)
    {
        return _cryptoSetPassword(ThisPtr, data, size);
    }
}
