/*
 * Interface passing a password as a byte array and its size.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [Guid("23170F69-40C1-278A-0000-000400900000")]
    public interface ICryptoSetPassword : IUnknown
    {
        HRESULT CryptoSetPassword(byte[] data, uint size);
    }
}
