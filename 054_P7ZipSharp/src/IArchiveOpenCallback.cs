/*
 * Open-progress interface: SetTotal and SetCompleted each pass files and bytes values as raw
 * pointers.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [Guid("23170F69-40C1-278A-0000-000600100000")]
    public interface IArchiveOpenCallback : IUnknown
    {
        HRESULT SetTotal(IntPtr files, IntPtr bytes);

        HRESULT SetCompleted(IntPtr files, IntPtr bytes);
    }
}
