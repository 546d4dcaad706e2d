/*
 * Binds UpdateItems at slot 0 and GetFileTimeType at slot 1 of a native output archive.
 * UpdateItems passes the output stream, the item count and the update callback pointer through
 * unchanged.
 */
using System;

namespace P7ZipSharp;

public class IOutArchive_Wrapper : IUnknown_Wrapper, IOutArchive
{
    private readonly IOutArchive_UpdateItems _updateItems;
    
    private readonly IOutArchive_GetFileTimeType _getFileTimeType;

    public IOutArchive_Wrapper(IntPtr thisPtr) : base(thisPtr, 2)
    {
        _updateItems = GetInterfaceMethod<IOutArchive_UpdateItems>(0);
        _getFileTimeType = GetInterfaceMethod<IOutArchive_GetFileTimeType>(1);
    }

    public HRESULT UpdateItems(IntPtr outStream, uint numItems, IntPtr updateCallback)
    {
        return _updateItems(ThisPtr, outStream, numItems, updateCallback);
    }

    /// <summary>
    /// type is filled by native code as a raw uint code, which this wrapper does not interpret.
    /// </summary>
    public HRESULT GetFileTimeType(out uint type)
    {
        return _getFileTimeType(ThisPtr, out type);
    }
}
