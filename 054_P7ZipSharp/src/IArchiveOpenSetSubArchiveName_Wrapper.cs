/*
 * Exposes the native SetSubArchiveName method, bound from interface slot 0. The name travels as a
 * raw pointer, so the caller supplies and keeps whatever memory it points to.
 */
using System;

namespace P7ZipSharp;

public class IArchiveOpenSetSubArchiveName_Wrapper
    : IUnknown_Wrapper, IArchiveOpenSetSubArchiveName
{
    private readonly IArchiveOpenSetSubArchiveName_SetSubArchiveName _setSubArchiveName;

    public IArchiveOpenSetSubArchiveName_Wrapper(IntPtr thisPtr) : base(thisPtr, 1)
    {
        _setSubArchiveName = GetInterfaceMethod<IArchiveOpenSetSubArchiveName_SetSubArchiveName>(0);
    }

    public HRESULT SetSubArchiveName(IntPtr name)
    {
        return _setSubArchiveName(ThisPtr, name);
    }
}
