/*
 * Delegate form of CryptoGetTextPassword; the password returns as a raw pointer.
 */
using System;

namespace P7ZipSharp
{
    public delegate HRESULT ICryptoGetTextPassword_CryptoGetTextPassword(
        IntPtr cryptoGetTextPassword,
        out IntPtr password
        );
}
