/*
 * GetProperty delegate variant returning the value in M2U_PROPVARIANT layout.
 */
using System;

namespace P7ZipSharp
{
    public delegate HRESULT IArchiveUpdateCallback_GetProperty_M2U(
        IntPtr archiveUpdateCallback,
        uint index,
        uint propID,
        out M2U_PROPVARIANT prop
        );
}
