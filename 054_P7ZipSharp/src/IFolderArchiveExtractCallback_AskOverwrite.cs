/*
 * Delegate form of AskOverwrite: both names marshal as UTF-16 strings, times and sizes stay raw
 * pointers, and answer is written back.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    public delegate HRESULT IFolderArchiveExtractCallback_AskOverwrite(
        IntPtr folderArchiveExtractCallback,
        [MarshalAs(UnmanagedType.LPWStr)] string existName,
        IntPtr existTime,
        IntPtr existSize,
        [MarshalAs(UnmanagedType.LPWStr)] string newName,
        IntPtr newTime,
        IntPtr newSize,
        out int answer
        );
}
