/*
 * Interface with one call passing a CRC value as uint.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [Guid("23170F69-40C1-278A-0000-000400A00000")]
    public interface ICryptoSetCRC : IUnknown
    {
        HRESULT CryptoSetCRC(uint crc);
    }
}
