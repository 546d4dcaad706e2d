/*
 * Delegate form of SetTotal; files and bytes stay raw pointers.
 */
using System;

namespace P7ZipSharp
{
    public delegate HRESULT IArchiveOpenCallback_SetTotal(
        IntPtr archiveOpenCallback,
        IntPtr files,
        IntPtr bytes
        );
}
