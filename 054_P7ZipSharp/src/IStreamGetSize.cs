using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    /// <summary>
    /// Lets a handler ask a stream for its size.
    /// </summary>
    [Guid("23170F69-40C1-278A-0000-000300060000")]
    public interface IStreamGetSize : IUnknown
    {
        HRESULT GetSize(out ulong size);
    }
}
