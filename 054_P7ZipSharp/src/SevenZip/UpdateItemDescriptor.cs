namespace SevenZip
{
    internal enum UpdateItemAction
    {
        /// <summary>The entry is taken over from the existing archive unchanged.</summary>
        Copy,
        /// <summary>The entry is written from an incoming source.</summary>
        Write
    }

    /// <summary>
    /// One slot of the new archive's item table.
    /// </summary>
    internal sealed class UpdateItemDescriptor
    {
        public UpdateItemAction Action { get; set; }

        /// <summary>Index in the existing archive for a copy, the incoming SourceIndex for a write.</summary>
        public int SourceIndex { get; set; }

        /// <summary>The copied entry; null for a write.</summary>
        public ArchiveFileInfo? ExistingEntry { get; set; }
    }
}
