/*
 * Interface, identified by its GUID, exposing one AllowTail call with an int flag and HRESULT
 * result.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [Guid("23170F69-40C1-278A-0000-000600050000")]
    public interface IArchiveAllowTail : IUnknown
    {
        HRESULT AllowTail(int allowTail);
    }
}
