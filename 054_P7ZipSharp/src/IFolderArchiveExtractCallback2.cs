/*
 * Interface reporting one extraction result code, an encryption flag and an item name as a UTF-16
 * string.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [Guid("23170F69-40C1-278A-0000-000100080000")]
    public interface IFolderArchiveExtractCallback2 : IUnknown
    {
        HRESULT ReportExtractResult(
                int opRes,
                int encrypted,
                [MarshalAs(UnmanagedType.LPWStr)] string name);
    }
}
