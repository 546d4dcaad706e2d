/*
 * Interface with one OpenSeq call taking an unmanaged stream pointer.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [Guid("23170F69-40C1-278A-0000-000600610000")]
    public interface IArchiveOpenSeq : IUnknown
    {
        HRESULT OpenSeq(
            IntPtr stream);
    }
}
