/*
 * Resolves a file system by integer id; ids 1 and 2 are predefined.
 */
using System;
using CYMENEX.Dialogs.Core.FileSystems;

namespace CYMENEX.Dialogs.Core.Services
{
    internal static class PredefinedFileSystemsId
    {
        /// <summary>
        /// Ids that GetFileSystem takes.
        /// </summary>
        public const int VirtualFileSystemId = 1;

        public const int WindowsFileSystemId = 2;
    }

    internal interface IFileSystemProvider : IDisposable
    {
        FileSystemBase GetFileSystem(int id);
    }
}
