/*
 * Forwards the multi-stream Code call at slot 0. The stream and size arrays go to native code as
 * given, and only numInStreams and numOutStreams tell it how many entries to read, since array
 * lengths are not checked here.
 */
using System;

namespace P7ZipSharp;

public class ICompressCoder2_Wrapper : IUnknown_Wrapper, ICompressCoder2
{
    private readonly ICompressCoder2_Code _code;

    public ICompressCoder2_Wrapper(IntPtr thisPtr) : base(thisPtr, 1)
    {
        _code = GetInterfaceMethod<ICompressCoder2_Code>(0);
    }

    public HRESULT Code(IntPtr[] inStreams, IntPtr[] inSizes, uint numInStreams, IntPtr[] outStreams, IntPtr[] outSizes, uint numOutStreams, IntPtr progress)
    {
        return _code(ThisPtr, inStreams, inSizes, numInStreams, outStreams, outSizes, numOutStreams, progress);
    }
}
