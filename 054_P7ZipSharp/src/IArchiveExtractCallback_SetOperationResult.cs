/*
 * Delegate form of SetOperationResult, taking the object pointer and result code.
 */
using System;

namespace P7ZipSharp
{
    public delegate HRESULT IArchiveExtractCallback_SetOperationResult(
        IntPtr archiveExtractCallback,
        int opRes
        );
}
