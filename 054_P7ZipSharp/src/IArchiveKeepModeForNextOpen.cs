/*
 * Interface with a single argument-free KeepModeForNextOpen call returning HRESULT.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [Guid("23170F69-40C1-278A-0000-000600040000")]
    public interface IArchiveKeepModeForNextOpen : IUnknown
    {
        HRESULT KeepModeForNextOpen();
    }
}
