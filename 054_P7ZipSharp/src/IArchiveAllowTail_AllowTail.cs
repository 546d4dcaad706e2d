/*
 * Delegate form of AllowTail, with the object pointer passed first.
 */
using System;

namespace P7ZipSharp
{
    public delegate HRESULT IArchiveAllowTail_AllowTail(
        IntPtr archiveAllowTail,
        int allowTail
        );
}
