/*
 * Delegate form of ReportOperation: object pointer followed by three uints.
 */
using System;

namespace P7ZipSharp
{
    public delegate HRESULT IArchiveUpdateCallbackFile_ReportOperation(
        IntPtr archiveUpdateCallbackFile,
        uint indexType,
        uint index,
        uint notifyOp
        );
}
