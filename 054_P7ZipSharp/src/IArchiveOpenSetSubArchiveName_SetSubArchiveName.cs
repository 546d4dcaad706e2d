/*
 * Delegate form of SetSubArchiveName, with the object pointer first.
 */
using System;

namespace P7ZipSharp
{
    public delegate HRESULT IArchiveOpenSetSubArchiveName_SetSubArchiveName(
        IntPtr archiveOpenSetSubArchiveName,
        IntPtr name
        );
}
