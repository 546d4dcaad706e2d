/*
 * Interface reading one property by ID into a U2M_PROPVARIANT out value.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [Guid("23170F69-40C1-278A-0000-000100200000")]
    public interface IGetProp : IUnknown
    {
        HRESULT GetProp(
                uint propID,
                out U2M_PROPVARIANT value);
    }
}
