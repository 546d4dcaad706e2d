/*
 * Delegate form of GetStream; the input stream returns through inStream.
 */
using System;

namespace P7ZipSharp
{
    public delegate HRESULT IArchiveOpenVolumeCallback_GetStream(
        IntPtr archiveOpenVolumeCallback,
        IntPtr name,
        out IntPtr inStream
        );
}
