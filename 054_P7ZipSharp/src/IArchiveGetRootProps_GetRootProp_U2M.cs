/*
 * GetRootProp delegate variant whose out value uses the U2M_PROPVARIANT layout.
 */
using System;

namespace P7ZipSharp
{
    public delegate HRESULT IArchiveGetRootProps_GetRootProp_U2M(
        IntPtr archiveGetRootProps,
        uint propID,
        out U2M_PROPVARIANT prop
        );
}
