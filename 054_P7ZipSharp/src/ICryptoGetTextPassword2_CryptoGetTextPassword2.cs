/*
 * Delegate form of CryptoGetTextPassword2, with the object pointer first.
 */
using System;

namespace P7ZipSharp
{
    public delegate HRESULT ICryptoGetTextPassword2_CryptoGetTextPassword2(
        IntPtr cryptoGetTextPassword2,
        out int passwordIsDefined,
        out IntPtr password
        );
}
