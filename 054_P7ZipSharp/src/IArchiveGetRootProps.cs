/*
 * Interface reading archive-level properties, either as a U2M_PROPVARIANT or as raw data pointer,
 * byte size and type tag.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [Guid("23170F69-40C1-278A-0000-000600710000")]
    public interface IArchiveGetRootProps : IUnknown
    {
        HRESULT GetRootProp(
            uint propID,
            out U2M_PROPVARIANT value);
        HRESULT GetRootRawProp(
            uint propID,
            out IntPtr data,
            out uint dataSize,
            out uint propType);
    }
}
