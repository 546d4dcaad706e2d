/*
 * Forwards Write, bound at interface slot 0, to native code. data and size describe the source
 * buffer, and processedSize is filled in by native code.
 */
using System;

namespace P7ZipSharp;

public class ISequentialOutStream_Wrapper : IUnknown_Wrapper, ISequentialOutStream
{
    private readonly ISequentialOutStream_Write _write;
    public ISequentialOutStream_Wrapper(IntPtr thisPtr) : base(thisPtr, 1)
    {
        _write = GetInterfaceMethod<ISequentialOutStream_Write>(0);
    }

    public HRESULT Write(IntPtr data, uint size, out uint processedSize)
    {
        return _write(ThisPtr, data, size, out processedSize);
    }
}
