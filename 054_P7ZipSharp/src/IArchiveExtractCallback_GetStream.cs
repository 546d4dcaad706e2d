/*
 * Delegate form of GetStream; the stream pointer returns through outStream.
 */
using System;

namespace P7ZipSharp
{
    public delegate HRESULT IArchiveExtractCallback_GetStream(
        IntPtr archiveExtractCallback,
        uint index,
        out IntPtr outStream,
        int askExtractMode
        );
}
