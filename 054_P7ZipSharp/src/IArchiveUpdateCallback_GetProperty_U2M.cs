/*
 * GetProperty delegate variant returning the value in U2M_PROPVARIANT layout.
 */
using System;

namespace P7ZipSharp
{
    public delegate HRESULT IArchiveUpdateCallback_GetProperty_U2M(
        IntPtr archiveUpdateCallback,
        uint index,
        uint propID,
        out U2M_PROPVARIANT prop
        );
}
