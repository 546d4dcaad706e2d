using System;

namespace SevenZip
{
    /// <summary>
    /// An entry of an existing archive.
    /// </summary>
    public struct ArchiveFileInfo
    {
        /// <summary>Position of the entry in the archive.</summary>
        public int Index { get; set; }

        /// <summary>Path of the entry inside the archive.</summary>
        public string FileName { get; set; }

        public DateTime LastWriteTime { get; set; }
    }
}
