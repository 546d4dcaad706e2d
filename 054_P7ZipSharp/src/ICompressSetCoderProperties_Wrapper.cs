/*
 * Passes coder property IDs and matching U2M_PROPVARIANT values to the native method at slot 0.
 * Both arrays need at least numProps entries, since only that count tells native code how far to
 * read.
 */
using System;

namespace P7ZipSharp;

public class ICompressSetCoderProperties_Wrapper
    : IUnknown_Wrapper, ICompressSetCoderProperties
{
    private readonly ICompressSetCoderProperties_SetCoderProperties _setCoderProperties;

    public ICompressSetCoderProperties_Wrapper(IntPtr thisPtr) : base(thisPtr, 1)
    {
        _setCoderProperties = GetInterfaceMethod<ICompressSetCoderProperties_SetCoderProperties>(0);
    }

    public HRESULT SetCoderProperties(uint[] propIDs, U2M_PROPVARIANT[] props, uint numProps)
    {
        return _setCoderProperties(ThisPtr, propIDs, props, numProps);
    }
}
