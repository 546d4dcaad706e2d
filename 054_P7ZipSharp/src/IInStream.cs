using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    /// <summary>
    /// Inherits ISequentialInStream, so Read comes first in the vtable.
    /// </summary>
    [Guid("23170F69-40C1-278A-0000-000300030000")]
    public interface IInStream : ISequentialInStream
    {
        /// <summary>
        /// seekOrigin is a STREAM_SEEK value; newPosition points to a UInt64 and may be null.
        /// </summary>
        HRESULT Seek(long offset, uint seekOrigin, IntPtr newPosition);
    }
}
