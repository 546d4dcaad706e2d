/*
 * Interface setting input and output buffer sizes through separate calls, each for one stream
 * index.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [Guid("23170F69-40C1-278A-0000-000400350000")]
    public interface ICompressSetBufSize : IUnknown
    {
        HRESULT SetInBufSize
        (
                uint streamIndex,
                uint size
        );
        HRESULT SetOutBufSize
        (
                uint streamIndex,
                uint size
        );
    }
}
