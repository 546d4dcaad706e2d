/*
 * Describes one archive format as plain public fields: flags, signature bytes with size and
 * offset, name, extensions, and delegates that create readers and writers or test for a match.
 */
namespace P7ZipSharp
{
    public class CArcInfo
    {
        public NArcInfoFlags Flags;

        public byte Id;
        public byte SignatureSize;
        public ushort SignatureOffset;
        public byte[] Signature;


        public string Name;

        public string Ext; //Extension;
        public string AddExt; //AdditionalExtension;

        public Func_CreateInArchive CreateInArchive;
        public Func_CreateOutArchive CreateOutArchive;
        public Func_IsArc IsArc;

        public bool IsMultiSignature()
        {
            return (Flags & NArcInfoFlags.kMultiSignature) != 0;
        }
    }
}
