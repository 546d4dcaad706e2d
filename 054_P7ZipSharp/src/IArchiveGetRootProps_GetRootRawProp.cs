/*
 * Delegate form of GetRootRawProp, with the object pointer passed first.
 */
using System;

namespace P7ZipSharp
{
    public delegate HRESULT IArchiveGetRootProps_GetRootRawProp(
        IntPtr archiveGetRootProps,
        uint propID,
        out IntPtr data,
        out uint dataSize,
        out uint propType
        );
}
