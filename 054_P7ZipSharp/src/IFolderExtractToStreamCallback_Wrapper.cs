/*
 * Wraps a native extract-to-stream callback whose four methods are bound in slot order 0 to 3,
 * matching the count passed to the base constructor. Each public method passes its arguments
 * straight to the bound delegate with the object pointer first and returns the native HRESULT.
 * Flags such as isDir, encrypted and askExtractMode are plain ints rather than bools.
 */
using System;
using System.Runtime.InteropServices;

namespace P7ZipSharp;

public class IFolderExtractToStreamCallback_Wrapper
    : IUnknown_Wrapper, IFolderExtractToStreamCallback
{
    private readonly IFolderExtractToStreamCallback_UseExtractToStream _useExtractToStream;

    private readonly IFolderExtractToStreamCallback_GetStream7 _getStream7;

    private readonly IFolderExtractToStreamCallback_PrepareOperation7 _prepareOperation7;

    private readonly IFolderExtractToStreamCallback_SetOperationResult7 _setOperationResult7;

    public IFolderExtractToStreamCallback_Wrapper(IntPtr thisPtr) : base(thisPtr, 4)
    {
        _useExtractToStream = GetInterfaceMethod<IFolderExtractToStreamCallback_UseExtractToStream>(0);
        _getStream7 = GetInterfaceMethod<IFolderExtractToStreamCallback_GetStream7>(1);
        _prepareOperation7 = GetInterfaceMethod<IFolderExtractToStreamCallback_PrepareOperation7>(2);
        _setOperationResult7 = GetInterfaceMethod<IFolderExtractToStreamCallback_SetOperationResult7>(3);
    }

    public HRESULT UseExtractToStream(out int res)
    {
        return _useExtractToStream(ThisPtr, out res);
    }

    /// <summary>
    /// getProp is passed as a raw pointer, and outStream comes back as an unmanaged pointer that
    /// this wrapper does not wrap or release.
    /// </summary>
    public HRESULT GetStream7([MarshalAs(UnmanagedType.LPWStr)] string name, int isDir, out IntPtr outStream,
        int askExtractMode, IntPtr getProp)
    {
        return _getStream7(ThisPtr, name, isDir, out outStream, askExtractMode, getProp);
    }

    public HRESULT PrepareOperation7(int askExtractMode)
    {
        return _prepareOperation7(ThisPtr, askExtractMode);
    }

    public HRESULT SetOperationResult7(int resultEOperationResult, int encrypted)
    {
        return _setOperationResult7(ThisPtr, resultEOperationResult, encrypted);
    }
}
