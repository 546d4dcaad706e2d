/*
 * Delegate form of SetOperationResult7, carrying a result code and an encryption flag.
 */
using System;

namespace P7ZipSharp
{
    public delegate HRESULT IFolderExtractToStreamCallback_SetOperationResult7(
        IntPtr folderExtractToStreamCallback,
        int resultEOperationResult,
        int encrypted
        );
}
