using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    /// <summary>
    /// Inherits ISequentialOutStream, so Write comes first in the vtable.
    /// </summary>
    [Guid("23170F69-40C1-278A-0000-000300040000")]
    public interface IOutStream : ISequentialOutStream
    {
        /// <summary>
        /// Same rules as IInStream.Seek.
        /// </summary>
        HRESULT Seek(long offset, uint seekOrigin, IntPtr newPosition);
        HRESULT SetSize(ulong newSize);
    }
}
