/*
 * Forwards a thread count to the native SetNumberOfThreads method at interface slot 0. The value
 * is passed as given, with no range check here, and the HRESULT is returned.
 */
using System;

namespace P7ZipSharp;

public class ICompressSetCoderMt_Wrapper
    : IUnknown_Wrapper, ICompressSetCoderMt
{
    private readonly ICompressSetCoderMt_SetNumberOfThreads _setNumberOfThreads;

    public ICompressSetCoderMt_Wrapper(IntPtr thisPtr) : base(thisPtr, 1)
    {
        _setNumberOfThreads = GetInterfaceMethod<ICompressSetCoderMt_SetNumberOfThreads>(0);
    }

    public HRESULT SetNumberOfThreads(uint numThreads)
    {
        return _setNumberOfThreads(ThisPtr, numThreads);
    }
}
