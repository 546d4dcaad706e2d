/*
 * Delegate form of GetStream2: object pointer first, notifyOp last.
 */
using System;

namespace P7ZipSharp
{
    public delegate HRESULT IArchiveUpdateCallbackFile_GetStream2(
        IntPtr archiveUpdateCallbackFile,
        uint index,
        out IntPtr inStream,
        uint notifyOp
        );
}
