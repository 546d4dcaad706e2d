/*
 * Binds Init at slot 0 and Filter at slot 1 of a native filter object. Filter returns a plain uint
 * from native code rather than an HRESULT, and it works on size bytes at the data pointer.
 */
using System;

namespace P7ZipSharp;

public class ICompressFilter_Wrapper
    : IUnknown_Wrapper, ICompressFilter
{
    private readonly ICompressFilter_Init _init;
    
    private readonly ICompressFilter_Filter _filter;
    public ICompressFilter_Wrapper(IntPtr thisPtr) : base(thisPtr, 2)
    {
        _init = GetInterfaceMethod<ICompressFilter_Init>(0);
        _filter = GetInterfaceMethod<ICompressFilter_Filter>(1);
    }
    public HRESULT Init()
    {
        return _init(ThisPtr);
    }
    public uint Filter(IntPtr data, uint size)
    {
        return _filter(ThisPtr, data, size);
    }
}
