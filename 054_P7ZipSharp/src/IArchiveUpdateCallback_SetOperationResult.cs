/*
 * Delegate form of SetOperationResult: object pointer, then result code.
 */
using System;

namespace P7ZipSharp
{
    public delegate HRESULT IArchiveUpdateCallback_SetOperationResult(
        IntPtr archiveUpdateCallback,
        int operationResult
        );
}
