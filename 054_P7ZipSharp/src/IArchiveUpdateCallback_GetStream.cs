/*
 * Delegate form of GetStream; the input stream returns through inStream.
 */
using System;

namespace P7ZipSharp
{
    public delegate HRESULT IArchiveUpdateCallback_GetStream(
        IntPtr archiveUpdateCallback,
        uint index,
        out IntPtr inStream
        );
}
