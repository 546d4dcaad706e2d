/*
 * Delegate form of OpenSeq: object pointer first, then the stream.
 */
using System;

namespace P7ZipSharp
{
    public delegate HRESULT IArchiveOpenSeq_OpenSeq(
        IntPtr archiveOpenSeq,
        IntPtr stream
        );
}
