/*
 * Adds Seek to the sequential-read wrapper. The base constructor binds Read at slot 0, so Seek is
 * taken from slot 1, right after it.
 */
using System;

namespace P7ZipSharp;

public class IInStream_Wrapper : ISequentialInStream_Wrapper, IInStream
{
    private readonly IInStream_Seek _seek;
    public IInStream_Wrapper(IntPtr thisPtr) : base(thisPtr)
    {
        _seek = GetInterfaceMethod<IInStream_Seek>(1);
    }

    public HRESULT Seek(long offset, uint seekOrigin, IntPtr newPosition)
    {
        return _seek(ThisPtr, offset, seekOrigin, newPosition);
    }
}
