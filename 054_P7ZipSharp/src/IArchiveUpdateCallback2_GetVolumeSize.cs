/*
 * Delegate form of GetVolumeSize; size returns through an out ulong.
 */
using System;

namespace P7ZipSharp
{
    public delegate HRESULT IArchiveUpdateCallback2_GetVolumeSize(
        IntPtr archiveUpdateCallback2,
        uint index,
        out ulong size
        );
}
