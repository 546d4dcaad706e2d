/*
 * Holds a fixed-size typography block: three 16-bit fields followed by 101 and then 51 UTF-16
 * characters, 310 bytes in all, read and written in the same order. FromStream creates an instance
 * and fills it from the reader's current position.
 */
using System.Text;
using System.IO;
using CYMENEX.Utils;

namespace CYMENEX.IxriVik.Import.Doc {
    public class DocumentTypographyInfo {
        short flags;
        short followingPunctsLength;
        short leadingPunctsLength;
        readonly char[] followingPuncts;
        readonly char[] leadingPuncts;

        public static DocumentTypographyInfo FromStream(BinaryReader reader) {
            DocumentTypographyInfo result = new DocumentTypographyInfo();
            result.Read(reader);
            return result;
        }

        public DocumentTypographyInfo() {
            // Sized once and read-only; Read copies into them, so the stored length fields never
            // change their size, and Write always emits every slot.
            followingPuncts = new char[101];
            leadingPuncts = new char[51];
        }

        protected internal short FollowingPunctsLength { get { return followingPunctsLength; } }
        protected internal short LeadingPunctsLength { get { return leadingPunctsLength; } }

        protected void Read(BinaryReader reader) {
            Guard.ArgumentNotNull(reader, "reader");
            flags = reader.ReadInt16();
            followingPunctsLength = reader.ReadInt16();
            leadingPunctsLength = reader.ReadInt16();
            // 202 bytes are 101 UTF-16 characters, and the later 102 bytes are 51 characters.
            char[] punctsArray = System.Text.Encoding.Unicode.GetChars(reader.ReadBytes(202));
            for (int i = 0; i < 101; i++) {
                this.followingPuncts[i] = punctsArray[i];
            }
            punctsArray = System.Text.Encoding.Unicode.GetChars(reader.ReadBytes(102));
            for (int i = 0; i < 51; i++) {
                this.leadingPuncts[i] = punctsArray[i];
            }
        }

        public void Write(BinaryWriter writer) {
            Guard.ArgumentNotNull(writer, "writer");
            writer.Write(flags);
            writer.Write(followingPunctsLength);
            writer.Write(leadingPunctsLength);
            for (int i = 0; i < 101; i++) {
                // Each character is encoded on its own, which gives 2 bytes per character within
                // the Basic Multilingual Plane and keeps the 202- and 102-byte layout that Read
                // expects.
                writer.Write(System.Text.Encoding.Unicode.GetBytes(new char[]{followingPuncts[i]}));
            }
            for (int i = 0; i < 51; i++) {
                writer.Write(System.Text.Encoding.Unicode.GetBytes(new char[]{leadingPuncts[i]}));
            }
        }
    }
}
