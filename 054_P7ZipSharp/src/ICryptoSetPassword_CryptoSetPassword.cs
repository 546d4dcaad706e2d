/*
 * Cdecl delegate form of CryptoSetPassword: object pointer, password bytes, byte count.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate HRESULT ICryptoSetPassword_CryptoSetPassword(
        IntPtr cryptoSetPassword,
        byte[] data,
        uint size
        );
}
