/*
 * GetRootProp delegate variant whose out value uses the M2U_PROPVARIANT layout.
 */
using System;

namespace P7ZipSharp
{
    public delegate HRESULT IArchiveGetRootProps_GetRootProp_M2U(
        IntPtr archiveGetRootProps,
        uint propID,
        out M2U_PROPVARIANT prop
        );
}
