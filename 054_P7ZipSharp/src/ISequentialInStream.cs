using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    /// <summary>
    /// A stream read front to back.
    /// </summary>
    [Guid("23170F69-40C1-278A-0000-000300010000")]
    public interface ISequentialInStream : IUnknown
    {
        /// <summary>
        /// processedSize 0 with S_OK means the end of the stream.
        /// </summary>
        HRESULT Read(IntPtr data, uint size, out uint processedSize);
    }
}
