/*
 * Forwards Read, bound at interface slot 0, to native code. data and size describe the destination
 * buffer, and processedSize comes back from native code.
 */
using System;

namespace P7ZipSharp;

public class ISequentialInStream_Wrapper : IUnknown_Wrapper, ISequentialInStream
{
    private readonly ISequentialInStream_Read _read;
    public ISequentialInStream_Wrapper(IntPtr thisPtr) : base(thisPtr, 1)
    {
        _read = GetInterfaceMethod<ISequentialInStream_Read>(0);
    }

    public HRESULT Read(IntPtr data, uint size, out uint processedSize)
    {
        return _read(ThisPtr, data, size, out processedSize);
    }
}
