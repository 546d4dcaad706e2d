/*
 * Holds a pivot cache stream name and the writer for its contents.
 */
namespace CYMENEX.SyvoRia.Export {
    using System.IO;
    using CYMENEX.SyvoRia.Model;

    internal class PivotCacheEntry {
        public static PivotCacheEntry Create(int pivotCacheId) {
            PivotCacheEntry result = new PivotCacheEntry();
            // The id becomes four uppercase hex digits, so 26 gives _SX_DB_CUR\001A, and larger
            // ids give more digits.
            result.StreamName = "_SX_DB_CUR\\" + string.Format("{0:X4}", pivotCacheId);
            return result;
        }

        public string StreamName { get; set; }
        public BinaryWriter Writer { get; set; }
    }
}
