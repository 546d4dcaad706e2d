using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    /// <summary>
    /// Member order sets vtable slots: ten methods after IUnknown.
    /// </summary>
    [Guid("23170F69-40C1-278A-0000-000600600000")]
    public interface IInArchive : IUnknown
    {
        /// <summary>
        /// stream is an IInStream pointer; maxCheckStartPosition points to a UInt64 and may be null.
        /// </summary>
        HRESULT Open(IntPtr stream, IntPtr maxCheckStartPosition, IntPtr openCallback);
        HRESULT Close();
        HRESULT GetNumberOfItems(out uint numItems);
        /// <summary>
        /// prop is filled by the handler; the caller clears it.
        /// </summary>
        HRESULT GetProperty(uint index, uint propID, out U2M_PROPVARIANT prop);
        /// <summary>
        /// indices null with numItems (uint)-1 means every item.
        /// </summary>
        HRESULT Extract(uint[] indices, uint numItems, int testMode, IntPtr extractCallback);
        HRESULT GetArchiveProperty(uint propID, out U2M_PROPVARIANT prop);
        HRESULT GetNumberOfProperties(out uint numProps);
        /// <summary>
        /// name is a BSTR or null.
        /// </summary>
        HRESULT GetPropertyInfo(uint index, out IntPtr name, out uint propID, out VARTYPE varType);
        HRESULT GetNumberOfArchiveProperties(out uint numProps);
        HRESULT GetArchivePropertyInfo(uint index, out IntPtr name, out uint propID, out VARTYPE varType);
    }
}
