/*
 * Delegate form of PrepareOperation: UTF-16 name, folder flag, extract mode and a raw position
 * pointer.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    public delegate HRESULT IFolderArchiveExtractCallback_PrepareOperation(
        IntPtr folderArchiveExtractCallback,
        [MarshalAs(UnmanagedType.LPWStr)] string name,
        int isFolder,
        int askExtractMode,
        IntPtr position
        );
}
