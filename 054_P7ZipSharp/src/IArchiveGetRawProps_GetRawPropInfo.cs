/*
 * Delegate form of GetRawPropInfo; name comes back as a raw pointer.
 */
using System;

namespace P7ZipSharp
{
    public delegate HRESULT IArchiveGetRawProps_GetRawPropInfo(
        IntPtr archiveGetRawProps,
        uint index,
        out IntPtr name,
        out uint propID
        );
}
