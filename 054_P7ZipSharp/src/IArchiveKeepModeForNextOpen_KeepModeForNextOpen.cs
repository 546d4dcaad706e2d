/*
 * Delegate form of KeepModeForNextOpen, taking only the object pointer.
 */
using System;

namespace P7ZipSharp
{
    public delegate HRESULT IArchiveKeepModeForNextOpen_KeepModeForNextOpen(
        IntPtr archiveKeepModeForNextOpen);
}
