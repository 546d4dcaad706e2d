/*
 * Delegate form of GetVolumeStream; the stream returns through volumeStream.
 */
using System;

namespace P7ZipSharp
{
    public delegate HRESULT IArchiveUpdateCallback2_GetVolumeStream(
        IntPtr archiveUpdateCallback2,
        uint index,
        out IntPtr volumeStream
        );
}
