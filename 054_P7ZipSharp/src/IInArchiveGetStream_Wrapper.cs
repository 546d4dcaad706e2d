/*
 * Asks the native archive, through its method at interface slot 0, for an unmanaged stream pointer
 * for the item at index, and returns the HRESULT unchanged.
 */
using System;

namespace P7ZipSharp;

public class IInArchiveGetStream_Wrapper
    : IUnknown_Wrapper, IInArchiveGetStream
{
    private readonly IInArchiveGetStream_GetStream _getStream;

    public IInArchiveGetStream_Wrapper(IntPtr thisPtr) : base(thisPtr, 1)
    {
        _getStream = GetInterfaceMethod<IInArchiveGetStream_GetStream>(0);
    }

    public HRESULT GetStream(uint index, out IntPtr stream)
    {
        return _getStream(ThisPtr, index, out stream);
    }
}
