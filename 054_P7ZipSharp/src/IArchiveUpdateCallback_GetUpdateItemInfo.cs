/*
 * Delegate form of GetUpdateItemInfo; newData, newProps and indexInArchive all come back as outs.
 */
using System;

namespace P7ZipSharp
{
    public delegate HRESULT IArchiveUpdateCallback_GetUpdateItemInfo(
        IntPtr archiveUpdateCallback,
        uint index,
        out int newData,
        out int newProps,
        out uint indexInArchive
        );
}
