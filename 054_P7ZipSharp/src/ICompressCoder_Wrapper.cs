/*
 * Forwards the single-stream Code call bound at interface slot 0. Streams, size pointers and the
 * progress object are all passed as raw pointers, and the HRESULT is returned unchanged.
 */
using System;

namespace P7ZipSharp;

public class ICompressCoder_Wrapper : IUnknown_Wrapper, ICompressCoder
{
    private readonly ICompressCoder_Code _code;

    public ICompressCoder_Wrapper(IntPtr thisPtr) : base(thisPtr, 1)
    {
        _code = GetInterfaceMethod<ICompressCoder_Code>(0);
    }

    public HRESULT Code(IntPtr inStream, IntPtr outStream, IntPtr inSize, IntPtr outSize, IntPtr progress)
    {
        return _code(ThisPtr, inStream, outStream, inSize, outSize, progress);
    }
}
