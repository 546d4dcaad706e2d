/*
 * Forwards progress to a native object through two slots. SetTotal at slot 0 takes the total by
 * value as a ulong, while SetCompleted at slot 1 takes completeValue as a raw pointer instead.
 */
using System;

namespace P7ZipSharp;

public class IProgress_Wrapper : IUnknown_Wrapper, IProgress
{
    private readonly IProgress_SetTotal _setTotal;
    
    private readonly IProgress_SetCompleted _setCompleted;

    public IProgress_Wrapper(IntPtr thisPtr) : base(thisPtr, 2)
    {
        _setTotal = GetInterfaceMethod<IProgress_SetTotal>(0);
        _setCompleted = GetInterfaceMethod<IProgress_SetCompleted>(1);
    }

    public HRESULT SetTotal(ulong total)
    {
        return _setTotal(ThisPtr, total);
    }

    public HRESULT SetCompleted(IntPtr completeValue)
    {
        return _setCompleted(ThisPtr, completeValue);
    }
}
