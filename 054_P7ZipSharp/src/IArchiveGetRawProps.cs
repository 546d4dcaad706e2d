/*
 * Interface for raw per-item properties returned as data pointer, byte size and type tag, plus
 * each item's parent and parent type.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [Guid("23170F69-40C1-278A-0000-000600700000")]
    public interface IArchiveGetRawProps : IUnknown
    {
        HRESULT GetParent(
            uint index,
            out uint parent,
            out uint parentType);
        HRESULT GetRawProp(
            uint index,
            uint propID,
            out IntPtr data,
            out uint dataSize,
            out uint propType);
        /// <summary>
        /// Gives the count that bounds the indices passed to GetRawPropInfo.
        /// </summary>
        HRESULT GetNumRawProps(out uint numProps);
        HRESULT GetRawPropInfo(
            uint index,
            out IntPtr name,
            out uint propID);
    }
}
