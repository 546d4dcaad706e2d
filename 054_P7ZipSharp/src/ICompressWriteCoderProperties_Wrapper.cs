/*
 * Asks the native object, through its method at interface slot 0, to write its coder properties
 * into an unmanaged output stream pointer. It returns the native HRESULT without interpreting it.
 */
using System;

namespace P7ZipSharp;

public class ICompressWriteCoderProperties_Wrapper
    : IUnknown_Wrapper, ICompressWriteCoderProperties
{
    private readonly ICompressWriteCoderProperties_WriteCoderProperties _writeCoderProperties;

    public ICompressWriteCoderProperties_Wrapper(IntPtr thisPtr) : base(thisPtr, 1)
    {
        _writeCoderProperties = GetInterfaceMethod<ICompressWriteCoderProperties_WriteCoderProperties>(0);
    }

    public HRESULT WriteCoderProperties(IntPtr outStream)
    {
        return _writeCoderProperties(ThisPtr, outStream);
    }
}
