using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    /// <summary>
    /// A stream written front to back.
    /// </summary>
    [Guid("23170F69-40C1-278A-0000-000300020000")]
    public interface ISequentialOutStream : IUnknown
    {
        HRESULT Write(IntPtr data, uint size, out uint processedSize);
    }
}
