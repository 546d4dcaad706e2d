/*
 * Binds four native methods of a COM-style object to delegates and forwards each call with the
 * object's pointer as the first argument, returning the native HRESULT unchanged. The count of 4
 * given to the base constructor matches the four slots bound at indices 0 to 3, which follow the
 * IUnknown slots the base class sets up.
 */
using System;

namespace P7ZipSharp;

public class IArchiveGetRawProps_Wrapper
    : IUnknown_Wrapper, IArchiveGetRawProps
{
    private readonly IArchiveGetRawProps_GetParent _getParent;
    
    private readonly IArchiveGetRawProps_GetRawProp _getRawProp;
    
    private readonly IArchiveGetRawProps_GetNumRawProps _getNumRawProps;
    
    private readonly IArchiveGetRawProps_GetRawPropInfo _getRawPropInfo;

    public IArchiveGetRawProps_Wrapper(IntPtr thisPtr) : base(thisPtr, 4)
    {
        _getParent = GetInterfaceMethod<IArchiveGetRawProps_GetParent>(0);
        _getRawProp = GetInterfaceMethod<IArchiveGetRawProps_GetRawProp>(1);
        _getNumRawProps = GetInterfaceMethod<IArchiveGetRawProps_GetNumRawProps>(2);
        _getRawPropInfo = GetInterfaceMethod<IArchiveGetRawProps_GetRawPropInfo>(3);
    }

    public HRESULT GetParent(uint index, out uint parent, out uint parentType)
    {
        return _getParent(ThisPtr, index, out parent, out parentType);
    }

    /// <summary>
    /// data comes back as a raw pointer, with dataSize and propType describing it; this wrapper
    /// neither copies nor frees it.
    /// </summary>
    public HRESULT GetRawProp(uint index, uint propID, out IntPtr data, out uint dataSize, out uint propType)
    {
        return _getRawProp(ThisPtr, index, propID, out data, out dataSize, out propType);
    }

    public HRESULT GetNumRawProps(out uint numProps)
    {
        return _getNumRawProps(ThisPtr, out numProps);
    }

    public HRESULT GetRawPropInfo(uint index, out IntPtr name, out uint propID)
    {
        return _getRawPropInfo(ThisPtr, index, out name, out propID);
    }
}
