/*
 * Delegate form of SetCompleted; files and bytes stay raw pointers.
 */
using System;

namespace P7ZipSharp
{
    public delegate HRESULT IArchiveOpenCallback_SetCompleted(
        IntPtr archiveOpenCallback,
        IntPtr files,
        IntPtr bytes
        );
}
