/*
 * Delegate form of PrepareOperation7: object pointer, then extract mode.
 */
using System;

namespace P7ZipSharp
{
    public delegate HRESULT IFolderExtractToStreamCallback_PrepareOperation7(
        IntPtr folderExtractToStreamCallback,
        int askExtractMode
        );
}
