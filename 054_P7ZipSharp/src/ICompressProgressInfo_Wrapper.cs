/*
 * Forwards SetRatioInfo, bound at interface slot 0, to native code. inSize and outSize are passed
 * as pointers, not values, and the HRESULT comes back unchanged.
 */
using System;

namespace P7ZipSharp;

public class ICompressProgressInfo_Wrapper
    : IUnknown_Wrapper, ICompressProgressInfo
{
    private readonly ICompressProgressInfo_SetRatioInfo _setRatioInfo;
    
    public ICompressProgressInfo_Wrapper(IntPtr thisPtr) : base(thisPtr, 1)
    {
        _setRatioInfo = GetInterfaceMethod<ICompressProgressInfo_SetRatioInfo>(0);
    }
    
    public HRESULT SetRatioInfo(IntPtr inSize, IntPtr outSize)
    {
        return _setRatioInfo(ThisPtr, inSize, outSize);
    }
}
