/*
 * Plain value record of one file's size, volume and file identifiers, link count, attributes and
 * three FILETIME stamps, in declaration order.
 */
namespace P7ZipSharp
{
    public struct CStreamFileProps
    {
        public ulong Size;
        public ulong VolID;
        public ulong FileID_Low;
        public ulong FileID_High;
        public uint NumLinks;
        public uint Attrib;
        public FILETIME CTime;
        public FILETIME ATime;
        public FILETIME MTime;
    }
}
