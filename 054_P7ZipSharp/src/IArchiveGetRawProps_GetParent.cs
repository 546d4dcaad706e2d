/*
 * Delegate form of GetParent, returning parent and parent type as outs.
 */
using System;

namespace P7ZipSharp
{
    public delegate HRESULT IArchiveGetRawProps_GetParent(
        IntPtr archiveGetRawProps,
        uint index,
        out uint parent,
        out uint parentType
        );
}
