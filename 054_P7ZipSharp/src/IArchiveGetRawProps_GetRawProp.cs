/*
 * Delegate form of GetRawProp; data, dataSize and propType all return through out parameters.
 */
using System;

namespace P7ZipSharp
{
    public delegate HRESULT IArchiveGetRawProps_GetRawProp(
        IntPtr archiveGetRawProps,
        uint index,
        uint propID,
        out IntPtr data,
        out uint dataSize,
        out uint propType
        );
}
