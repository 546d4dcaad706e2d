/*
 * Interface returning a ulong size for a sub-stream identified by a ulong.
 */
using System.Runtime.InteropServices;

namespace P7ZipSharp
{
    [Guid("23170F69-40C1-278A-0000-000400300000")]
    public interface ICompressGetSubStreamSize : IUnknown
    {
        HRESULT GetSubStreamSize(ulong subStream, out ulong value);
    }
}
