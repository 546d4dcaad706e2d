/*
 * Delegate form of GetStream7: UTF-16 name, directory flag, out stream, extract mode and a raw
 * getProp pointer.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    public delegate HRESULT IFolderExtractToStreamCallback_GetStream7(
        IntPtr folderExtractToStreamCallback,
        [MarshalAs(UnmanagedType.LPWStr)] string name,
        int isDir,
        out IntPtr outStream,
        int askExtractMode,
        IntPtr getProp);
}
