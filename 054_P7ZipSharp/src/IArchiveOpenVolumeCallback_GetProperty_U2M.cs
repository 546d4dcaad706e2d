/*
 * GetProperty delegate variant returning its value in U2M_PROPVARIANT layout.
 */
using System;

namespace P7ZipSharp
{
    public delegate HRESULT IArchiveOpenVolumeCallback_GetProperty_U2M(
        IntPtr archiveOpenVolumeCallback,
        uint propID,
        out U2M_PROPVARIANT prop
        );
}
