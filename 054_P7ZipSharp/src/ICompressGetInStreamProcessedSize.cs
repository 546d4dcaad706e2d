/*
 * Interface reporting, as an out ulong, the processed size of the input stream.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [Guid("23170F69-40C1-278A-0000-000400240000")]
    public interface ICompressGetInStreamProcessedSize : IUnknown
    {
        HRESULT GetInStreamProcessedSize(out ulong value);
    }
}
