/*
 * Folder-level extraction callback on top of IProgress: it asks how to resolve an overwrite, is
 * told of each item's preparation, receives error messages and takes per-item results with an
 * encryption flag.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [Guid("23170F69-40C1-278A-0000-000100070000")]
    public interface IFolderArchiveExtractCallback : IProgress
    {
        /// <summary>
        /// Names arrive as UTF-16 strings, times and sizes stay raw pointers, and the decision
        /// returns through answer.
        /// </summary>
        HRESULT AskOverwrite(
            [MarshalAs(UnmanagedType.LPWStr)] string existName,
            IntPtr existTime,
            IntPtr existSize,
            [MarshalAs(UnmanagedType.LPWStr)] string newName,
            IntPtr newTime,
            IntPtr newSize,
            out int answer
            );
        HRESULT PrepareOperation(
            [MarshalAs(UnmanagedType.LPWStr)] string name,
            int isFolder,
            int askExtractMode,
            IntPtr position
            );
        HRESULT MessageError([MarshalAs(UnmanagedType.LPWStr)] string message);
        HRESULT SetOperationResult(int opRes, int encrypted);
    }
}
