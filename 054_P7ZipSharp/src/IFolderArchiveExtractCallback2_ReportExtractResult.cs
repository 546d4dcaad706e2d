/*
 * Delegate form of ReportExtractResult; name is marshaled from a native UTF-16 string.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    public delegate HRESULT IFolderArchiveExtractCallback2_ReportExtractResult(
        IntPtr folderArchiveExtractCallback2,
        int opRes,
        int encrypted,
        [MarshalAs(UnmanagedType.LPWStr)] string name
        );
}
