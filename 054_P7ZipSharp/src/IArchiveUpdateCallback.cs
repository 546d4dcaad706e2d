/*
 * Update callback interface: per item index it reports whether data and properties are new and the
 * item's archive index, serves properties and input streams, and takes a result code.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [Guid("23170F69-40C1-278A-0000-000600800000")]
    public interface IArchiveUpdateCallback : IProgress
    {
        HRESULT GetUpdateItemInfo(
            uint index,
            out int newData,
            out int newProps,
            out uint indexInArchive);
        HRESULT GetProperty(
            uint index,
            uint propID,
            out U2M_PROPVARIANT value);

        HRESULT GetStream(
            uint index,
            out IntPtr inStream);
        HRESULT SetOperationResult(int operationResult);
    }
}
