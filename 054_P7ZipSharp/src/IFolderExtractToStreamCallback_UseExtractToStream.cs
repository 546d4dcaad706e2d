/*
 * Delegate form of UseExtractToStream; the int answer returns through res.
 */
using System;

namespace P7ZipSharp
{
    public delegate HRESULT IFolderExtractToStreamCallback_UseExtractToStream(
        IntPtr folderExtractToStreamCallback,
        out int res
        );
}
