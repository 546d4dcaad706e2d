/*
 * Wraps a native volume-open callback with two methods bound at slots 0 and 1. GetProperty fills a
 * U2M_PROPVARIANT for a property ID, and GetStream returns an unmanaged stream pointer for a name
 * pointer. Both pass native HRESULTs through unchanged.
 */
using System;

namespace P7ZipSharp;

public class IArchiveOpenVolumeCallback_Wrapper
    : IUnknown_Wrapper, IArchiveOpenVolumeCallback
{
    private readonly IArchiveOpenVolumeCallback_GetProperty_U2M _getProperty;

    private readonly IArchiveOpenVolumeCallback_GetStream _getStream;

    public IArchiveOpenVolumeCallback_Wrapper(IntPtr thisPtr) : base(thisPtr, 2)
    {
        _getProperty = GetInterfaceMethod<IArchiveOpenVolumeCallback_GetProperty_U2M>(0);
        _getStream = GetInterfaceMethod<IArchiveOpenVolumeCallback_GetStream>(1);
    }

    public HRESULT GetProperty(uint propID, out U2M_PROPVARIANT value)
    {
        return _getProperty(ThisPtr, propID, out value);
    }

    public HRESULT GetStream(IntPtr name, out IntPtr inStream)
    {
        return _getStream(ThisPtr, name, out inStream);
    }
}
