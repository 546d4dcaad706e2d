/*
 * Binds the single native KeepModeForNextOpen method at interface slot 0 and forwards calls with
 * the wrapped pointer, passing back the native HRESULT without checking it.
 */
using System;

namespace P7ZipSharp;

public class IArchiveKeepModeForNextOpen_Wrapper
    : IUnknown_Wrapper, IArchiveKeepModeForNextOpen
{
    private readonly IArchiveKeepModeForNextOpen_KeepModeForNextOpen _keepModeForNextOpen;

    public IArchiveKeepModeForNextOpen_Wrapper(IntPtr thisPtr) : base(thisPtr, 1)
    {
        _keepModeForNextOpen = GetInterfaceMethod<IArchiveKeepModeForNextOpen_KeepModeForNextOpen>(0);
    }

    public HRESULT KeepModeForNextOpen()
    {
        return _keepModeForNextOpen(ThisPtr);
    }
}
