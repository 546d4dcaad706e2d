/*
 * Reports one item's extraction outcome to the native callback bound at slot 0. It passes an
 * operation result code, an encrypted flag as an integer and the item name as a managed string
 * handed to the delegate, and returns the native HRESULT.
 */
using System;
using System.Runtime.InteropServices;

namespace P7ZipSharp;

public class IFolderArchiveExtractCallback2_Wrapper
    : IUnknown_Wrapper, IFolderArchiveExtractCallback2
{
    private readonly IFolderArchiveExtractCallback2_ReportExtractResult _reportExtractResult;

    public IFolderArchiveExtractCallback2_Wrapper(IntPtr thisPtr) : base(thisPtr, 1)
    {
        _reportExtractResult = GetInterfaceMethod<IFolderArchiveExtractCallback2_ReportExtractResult>(0);
    }

    public HRESULT ReportExtractResult(Int32 opRes, Int32 encrypted, [MarshalAs(UnmanagedType.LPWStr)] string name)
    {
        return _reportExtractResult(ThisPtr, opRes, encrypted, name);
    }
}
