using System;

namespace SevenZip
{
    /// <summary>
    /// A file, directory or stream to be written into the archive.
    /// </summary>
    internal sealed class IncomingEntry
    {
        /// <summary>Index of the source in the caller's list of sources.</summary>
        public int SourceIndex { get; set; }

        /// <summary>Normalized path inside the archive (see ArchivePathHelper.Normalize).</summary>
        public string ArchivePath { get; set; }

        public bool IsDirectory { get; set; }

        /// <summary>Null for a stream, which has no modification time.</summary>
        public DateTime? LastWriteTime { get; set; }
    }
}
