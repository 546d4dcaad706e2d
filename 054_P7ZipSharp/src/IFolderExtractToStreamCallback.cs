/*
 * Stream-based extraction callback: UseExtractToStream answers through res, GetStream7 hands out
 * an output stream for a named item with a raw getProp pointer, and the other two calls take mode
 * and result codes.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [Guid("23170F69-40C1-278A-0000-000100300000")]
    public interface IFolderExtractToStreamCallback : IUnknown
    {
        HRESULT UseExtractToStream(out int res);
        HRESULT GetStream7(
                [MarshalAs(UnmanagedType.LPWStr)] string name,
                int isDir,
                out IntPtr outStream,
                int askExtractMode,
                IntPtr getProp);
        HRESULT PrepareOperation7(int askExtractMode);
        HRESULT SetOperationResult7(int resultEOperationResult, int encrypted);
    }
}
