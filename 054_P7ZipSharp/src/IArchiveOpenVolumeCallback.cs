/*
 * Volume callback interface: reads a property by ID and returns an input stream for a name given
 * as a raw pointer.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [Guid("23170F69-40C1-278A-0000-000600300000")]
    public interface IArchiveOpenVolumeCallback : IUnknown
    {
        HRESULT GetProperty(
            uint propID,
            out U2M_PROPVARIANT value);
        HRESULT GetStream(
            IntPtr name,
            out IntPtr inStream);
    }
}
