/*
 * Wraps a native input archive whose ten methods are bound in vtable order at slots 0 to 9. Ten is
 * also the count passed to the base constructor, which works out the slot offset for this
 * interface. Each public method forwards its arguments with the object pointer first and returns
 * the native HRESULT as is. The wrapper keeps no state of its own and enforces no call order among
 * Open, the item and property queries, Extract and Close.
 */
using System;

namespace P7ZipSharp;

public class IInArchive_Wrapper : IUnknown_Wrapper, IInArchive
{
    
    private readonly IInArchive_Open _open;
    
    private readonly IInArchive_Close _close;
    
    private readonly IInArchive_GetNumberOfItems _getNumberOfItems;
    
    private readonly IInArchive_GetProperty_U2M _getProperty;
    
    private readonly IInArchive_Extract _extract;
    
    private readonly IInArchive_GetArchiveProperty_U2M _getArchiveProperty;
    
    private readonly IInArchive_GetNumberOfProperties _getNumberOfProperties;
    
    private readonly IInArchive_GetPropertyInfo _getPropertyInfo;
    
    private readonly IInArchive_GetNumberOfArchiveProperties _getNumberOfArchiveProperties;
    
    private readonly IInArchive_GetArchivePropertyInfo _getArchivePropertyInfo;
    
    public IInArchive_Wrapper(IntPtr thisPtr) : base(thisPtr, 10)
    {
        // Each index must match the native slot position. Swapping two of these indices would bind
        // a delegate to the wrong native function, with no error raised at bind time.
        _open = GetInterfaceMethod<IInArchive_Open>(0);
        _close = GetInterfaceMethod<IInArchive_Close>(1);
        _getNumberOfItems = GetInterfaceMethod<IInArchive_GetNumberOfItems>(2);
        _getProperty = GetInterfaceMethod<IInArchive_GetProperty_U2M>(3);
        _extract = GetInterfaceMethod<IInArchive_Extract>(4);
        _getArchiveProperty = GetInterfaceMethod<IInArchive_GetArchiveProperty_U2M>(5);
        _getNumberOfProperties = GetInterfaceMethod<IInArchive_GetNumberOfProperties>(6);
        _getPropertyInfo = GetInterfaceMethod<IInArchive_GetPropertyInfo>(7);
        _getNumberOfArchiveProperties = GetInterfaceMethod<IInArchive_GetNumberOfArchiveProperties>(8);
        _getArchivePropertyInfo = GetInterfaceMethod<IInArchive_GetArchivePropertyInfo>(9);
    }

    /// <summary>
    /// All three arguments are raw pointers that are passed through as given.
    /// </summary>
    public HRESULT Open(IntPtr stream, IntPtr maxCheckStartPosition, IntPtr openCallback)
    {
        return _open(ThisPtr, stream, maxCheckStartPosition, openCallback);
    }

    public HRESULT Close()
    {
        return _close(ThisPtr);
    }

    public HRESULT GetNumberOfItems(out uint numItems)
    {
        return _getNumberOfItems(ThisPtr, out numItems);
    }

    public HRESULT GetProperty(uint index, uint propID, out U2M_PROPVARIANT prop)
    {
        return _getProperty(ThisPtr, index, propID, out prop);
    }

    /// <summary>
    /// indices must hold at least numItems entries. testMode is an int flag passed unchanged, and
    /// extractCallback is an unmanaged callback pointer.
    /// </summary>
    public HRESULT Extract(uint[] indices, uint numItems, int testMode, IntPtr extractCallback)
    {
        return _extract(ThisPtr, indices, numItems, testMode, extractCallback);
    }

    public HRESULT GetArchiveProperty(uint propID, out U2M_PROPVARIANT prop)
    {
        return _getArchiveProperty(ThisPtr, propID, out prop);
    }

    public HRESULT GetNumberOfProperties(out uint numProps)
    {
        return _getNumberOfProperties(ThisPtr, out numProps);
    }

    /// <summary>
    /// name comes back as a raw pointer and varType as a VARTYPE. This wrapper neither reads nor
    /// frees the name.
    /// </summary>
    public HRESULT GetPropertyInfo(uint index, out IntPtr name, out uint propID, out VARTYPE varType)
    {
        return _getPropertyInfo(ThisPtr, index, out name, out propID, out varType);
    }

    public HRESULT GetNumberOfArchiveProperties(out uint numProps)
    {
        return _getNumberOfArchiveProperties(ThisPtr, out numProps);
    }

    public HRESULT GetArchivePropertyInfo(uint index, out IntPtr name, out uint propID, out VARTYPE varType)
    {
        return _getArchivePropertyInfo(ThisPtr, index, out name, out propID, out varType);
    }
}
