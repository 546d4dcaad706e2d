/*
 * Delegate form of MessageError, with the message marshaled as a UTF-16 string.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    public delegate HRESULT IFolderArchiveExtractCallback_MessageError(
        IntPtr folderArchiveExtractCallback,
        [MarshalAs(UnmanagedType.LPWStr)] string message
        );
}
