/*
 * Extends the update callback with volume size and volume output stream queries, each keyed by an
 * index.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [Guid("23170F69-40C1-278A-0000-000600820000")]
    public interface IArchiveUpdateCallback2 : IArchiveUpdateCallback, IProgress
    {
        HRESULT GetVolumeSize(
                uint index,
                out ulong size);
        HRESULT GetVolumeStream(
                uint index,
                out IntPtr volumeStream);
    }
}
