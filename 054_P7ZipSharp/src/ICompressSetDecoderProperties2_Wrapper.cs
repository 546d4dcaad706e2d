/*
 * Forwards a decoder property blob, given as a data pointer and a byte size, to the native
 * SetDecoderProperties2 method at slot 0 and returns its HRESULT. The bytes are not copied or
 * checked here.
 */
using System;

namespace P7ZipSharp;

public class ICompressSetDecoderProperties2_Wrapper
    : IUnknown_Wrapper, ICompressSetDecoderProperties2
{
    private readonly ICompressSetDecoderProperties2_SetDecoderProperties2 _setDecoderProperties2;

    public ICompressSetDecoderProperties2_Wrapper(IntPtr thisPtr) : base(thisPtr, 1)
    {
        _setDecoderProperties2 = GetInterfaceMethod<ICompressSetDecoderProperties2_SetDecoderProperties2>(0);
    }

    public HRESULT SetDecoderProperties2(IntPtr data, uint size)
    {
        return _setDecoderProperties2(ThisPtr, data, size);
    }
}
