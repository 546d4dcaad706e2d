/*
 * Wraps a native object's two root-property methods, bound at slots 0 and 1 after the IUnknown
 * slots. GetRootProp returns a marshaled U2M_PROPVARIANT, while GetRootRawProp returns a raw
 * pointer, a size and a type.
 */
using System;

namespace P7ZipSharp;

public class IArchiveGetRootProps_Wrapper
    : IUnknown_Wrapper, IArchiveGetRootProps
{
    private readonly IArchiveGetRootProps_GetRootProp_U2M _getRootProp;
    
    private readonly IArchiveGetRootProps_GetRootRawProp _getRootRawProp;

    public IArchiveGetRootProps_Wrapper(IntPtr thisPtr) : base(thisPtr, 2)
    {
        _getRootProp = GetInterfaceMethod<IArchiveGetRootProps_GetRootProp_U2M>(0);
        _getRootRawProp = GetInterfaceMethod<IArchiveGetRootProps_GetRootRawProp>(1);
    }

    public HRESULT GetRootProp(uint propID, out U2M_PROPVARIANT value)
    {
        return _getRootProp(ThisPtr, propID, out value);
    }

    public HRESULT GetRootRawProp(uint propID, out IntPtr data, out uint dataSize, out uint propType)
    {
        return _getRootRawProp(ThisPtr, propID, out data, out dataSize, out propType);
    }
}
