/*
 * Interface with one call passing a sub-archive name as a raw pointer.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [Guid("23170F69-40C1-278A-0000-000600500000")]
    public interface IArchiveOpenSetSubArchiveName : IUnknown
    {
        HRESULT SetSubArchiveName(IntPtr name);
    }
}
