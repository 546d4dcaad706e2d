/*
 * A plain data holder with four settable values: scale, page count, a fault flag and free space.
 */
namespace CYMENEX.SyvoRia.Utils
{
    internal class PaginationResult
    {
        public int Scale { get; set; }
        public int PageCount { get; set; }
        public bool Fault { get; set; }
        public int FreeSpace { get; set; }
    }
} 
