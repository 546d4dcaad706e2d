/*
 * Delegate form of ReportExtractResult, with the object pointer as its leading argument.
 */
using System;

namespace P7ZipSharp
{
    public delegate HRESULT IArchiveExtractCallbackMessage_ReportExtractResult(
        IntPtr archiveExtractCallbackMessage,
        uint indexType,
        uint index,
        int opRes
        );
}
