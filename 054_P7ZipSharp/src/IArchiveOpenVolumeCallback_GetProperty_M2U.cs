/*
 * GetProperty delegate variant returning its value in M2U_PROPVARIANT layout.
 */
using System;

namespace P7ZipSharp
{
    public delegate HRESULT IArchiveOpenVolumeCallback_GetProperty_M2U(
        IntPtr archiveOpenVolumeCallback,
        uint propID,
        out M2U_PROPVARIANT prop
        );
}
