/*
 * Delegate form of SetOperationResult, carrying a result code and an encryption flag.
 */
using System;

namespace P7ZipSharp
{
    public delegate HRESULT IFolderArchiveExtractCallback_SetOperationResult(
        IntPtr folderArchiveExtractCallback,
        int opRes,
        int encrypted
        );
}
