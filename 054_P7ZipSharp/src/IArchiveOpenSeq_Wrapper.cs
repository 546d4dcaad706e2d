/*
 * Forwards OpenSeq to the native method at interface slot 0, passing the stream as an unmanaged
 * pointer and returning its HRESULT.
 */
using System;

namespace P7ZipSharp;

public class IArchiveOpenSeq_Wrapper : IUnknown_Wrapper, IArchiveOpenSeq
{
    private readonly IArchiveOpenSeq_OpenSeq _openSeq;
    public IArchiveOpenSeq_Wrapper(IntPtr thisPtr) : base(thisPtr, 1)
    {
        _openSeq = GetInterfaceMethod<IArchiveOpenSeq_OpenSeq>(0);
    }

    public HRESULT OpenSeq(IntPtr stream)
    {
        return _openSeq(ThisPtr, stream);
    }
}
