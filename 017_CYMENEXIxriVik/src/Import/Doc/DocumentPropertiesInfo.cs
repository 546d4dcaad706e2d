/*
 * Reads and writes a property-set stream made of a fixed header, a format ID with a section
 * offset, and a section holding an identifier/offset table followed by typed values. Reading
 * checks the first format ID against FMTID0. It then passes each table identifier to a handler
 * that a subclass registers in CreateImportedPropertiesDictionary, and these handlers share the
 * reader and CodePage. Writing asks the subclass for a fresh DocumentPropertiesInfo list, writes
 * the header, derives each offset and the section size from the entries' GetSize, and pads short
 * output to 4096 bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using CYMENEX.Utils;

namespace CYMENEX.IxriVik.Import.Doc {

    /// <summary>
    /// One typed property as it will be written: Type is the type word, Identifier the table key,
    /// and Value the already-encoded bytes that WriteProperty emits.
    /// </summary>
    public class DocumentPropertiesInfo {
        int identifier;
        int type;
        byte[] value;

        public DocumentPropertiesInfo() { }

        public DocumentPropertiesInfo(int type, int identifier, byte[] value) {
            this.type = type;
            this.identifier = identifier;
            this.value = value;
        }

        public int Type { get { return type; } set { type = value; } }

        public int Identifier { get { return identifier; } set { identifier = value; } }

        public byte[] Value { get { return value; } set { this.value = value; } }

        /// <summary>
        /// Must match the bytes WriteProperty emits: 4 for the type word, plus 4 for the length
        /// word that only LPSTR writes, plus Value. For example, an LPSTR with 8 value bytes gives
        /// 16, and a 4-byte code page value gives 8.
        /// </summary>
        public int GetSize() {
            if (type == DocumentInfo.LPSTRType)
                return this.value.Length + DocumentInfo.fourBytesSize + DocumentInfo.fourBytesSize;
            return value.Length + DocumentInfo.fourBytesSize;
        }
    }

    public class DocumentCustomPropertiesInfo : DocumentPropertiesInfo {
        int offset;
        int offsetLink;
        string name;
        string link;

        /// <summary>
        /// Only the identifier and offset are set here; Type and Value keep their defaults until
        /// assigned.
        /// </summary>
        public DocumentCustomPropertiesInfo(int id, int offset) {
            this.Identifier = id;
            this.offset = offset;
        }

        public int Offset { get { return offset; } set { this.offset = value; } }
        public int OffsetLink { get { return offsetLink; } set { this.offsetLink = value; } }
        public string Name { get { return name; } set { this.name = value; } }
        public string Link { get { return link; } set { this.link = value; } }
    }

    public abstract class DocumentInfo {
        /// <summary>
        /// Called with the reader positioned just after a table entry's 4-byte identifier, and with
        /// the section's start offset, because property offsets in the table are relative to that
        /// start.
        /// </summary>
        public delegate void setProperty(BinaryReader reader, int offset0);

        /// <summary>
        /// Write pads the stream so that this index holds a byte, giving at least 4096 bytes of
        /// output.
        /// </summary>
        protected const int docInfoSize = 4095;
        protected const int propertyIdentifierAndOffsetSize = 8;
        protected const int propertySetSizeAndNumPropertiesSize = 8;
        public const int propertyTypeAndPaddingSize = 8;
        public const int fourBytesSize = 4;
        protected const int fMTIDSize = 16;
        protected const int fileTimeSize = 8;

        #region PropertyIDConstants 0
        protected const byte GKPIDSI_CODEPAGE = 0x01;
        #endregion

        #region CodePageConstants
        public const int CP_WINUNICODE = 1200;
        #endregion

        #region PropertyTypeConstants
        public const int LPSTRType = 0x1E;
        public const int LPWSTRType = 0x1F;
        public const int CODEPAGEType = 0x002;
        public const int I4Type = 0x003;
        public const int R8Type = 5;
        public const int BOOLType = 0x0B;
        public const int FILETIMEType = 0x40;
        #endregion

        #region GeneralConstants
        public const int numPropertySets1 = 0x00000001;
        public const int numPropertySets2 = 0x00000002;
        #endregion

        /// <summary>
        /// Keyed by property identifier; Read looks up each table identifier here, and identifiers
        /// without an entry are skipped.
        /// </summary>
        Dictionary<int, setProperty> importedPropertiesDictionary;
        List<DocumentPropertiesInfo> documentPropertiesInfo;
        /// <summary>
        /// Used by GetCodePageString to pick the decoding, so it only affects strings read after
        /// the code page entry has been handled.
        /// </summary>
        int codePage;
        int offset0;
        int offset1;

        #region FormatIDConstants
        /// <summary>
        /// These four arrays form the header, 2+2+4+16 = 24 bytes, which Write emits as-is and Read
        /// skips by GetHeaderSize.
        /// </summary>
        protected readonly byte[] byteOrder = { 0xFE, 0xFF };
        protected readonly byte[] byteVersion = { 0, 0 };
        protected readonly byte[] systemIdentifier = { 0, 0, 0, 0 };
        protected readonly byte[] cLSID = new byte[16];

        protected abstract Guid FMTID0 { get; }
        Guid currentfMTID0;
        Guid currentfMTID1;
        #endregion

        protected DocumentInfo() { }

        #region Properties
        protected abstract void CreateImportedPropertiesDictionary();
        public Dictionary<int, setProperty> ImportedPropertiesDictionary {
            get { return importedPropertiesDictionary; }
            protected internal set { importedPropertiesDictionary = value; }
        }


        public List<DocumentPropertiesInfo> DocumentPropertiesInfo {
            get { return documentPropertiesInfo; }
            protected internal set { documentPropertiesInfo = value; }
        }
        public int CodePage { get { return codePage; } set { codePage = value; } }
        protected int Offset0 { get { return offset0; } set { offset0 = value; } }
        protected int Offset1 { get { return offset1; } set { offset1 = value; } }
        protected internal Guid CurrentfMTID1 { get { return currentfMTID1; } }
        #endregion

        #region FormatIDMethods
        protected virtual Guid FMTID1 { get { return default(Guid); } }
        #endregion

        /// <summary>
        /// The header skip is relative to the current position while the section offset is
        /// absolute, so the reader should start at stream position 0 for the two to agree.
        /// </summary>
        protected virtual void Read(BinaryReader reader) {
            Guard.ArgumentNotNull(reader, "reader");
            reader.BaseStream.Seek(GetHeaderSize(), SeekOrigin.Current);
            int numPropertySets = reader.ReadInt32();
            currentfMTID0 = new Guid(reader.ReadBytes(fMTIDSize));
            // On a mismatch nothing else is read, the handler dictionary is not built and all
            // properties keep their previous values.
            if (!(this.FMTID0.Equals(currentfMTID0))) return;
            int PropertySetStreamOffset = reader.ReadInt32();
            // Only the second format ID and its offset are stored; the second section itself is
            // not parsed here.
            if (numPropertySets == 2) {
                currentfMTID1 = new Guid(reader.ReadBytes(fMTIDSize));
                this.offset1 = reader.ReadInt32();
            }
            reader.BaseStream.Seek(PropertySetStreamOffset, SeekOrigin.Begin);
            // Skips the section's size word; the property count follows it.
            reader.ReadInt32();
            int numProperties = reader.ReadInt32();

            CreateImportedPropertiesDictionary();
            // The table ends at section start + 8 + count × 8. The loop relies on each iteration
            // consuming exactly 8 bytes: the identifier read here and the 4-byte offset, read
            // either by the handler or by the else branch. Handlers that follow an offset seek
            // back afterwards.
            while (PropertySetStreamOffset + propertyIdentifierAndOffsetSize + numProperties * propertyIdentifierAndOffsetSize > reader.BaseStream.Position) {
                int currentPropertyIdentifier = reader.ReadInt32();
                if (this.ImportedPropertiesDictionary.ContainsKey(currentPropertyIdentifier))
                    this.ImportedPropertiesDictionary[currentPropertyIdentifier](reader, PropertySetStreamOffset);
                else
                    reader.ReadInt32();
            }
        }
        /// <summary>
        /// Gets a CodePageString
        /// </summary>
        /// <param name="reader">Reads a STI_CODEPAGE_PROP (a(n) CodePageString) property value type</param>
        protected virtual string GetCodePageString(BinaryReader reader) {
            // The stored count is clamped to the bytes left in the stream, so a truncated or
            // negative count cannot make ReadBytes overrun.
            int stringByteCount = GetAvailableByteCount(reader, reader.ReadInt32());
            Encoding encoding = DXEncoding.GetEncoding(this.CodePage);

            // For code page 1200 the count is widened to the encoder's maximum byte count for that
            // many characters and rounded down to a multiple of 4, then clamped again.
            if (encoding.CodePage == CP_WINUNICODE)
                stringByteCount = GetAvailableByteCount(reader, encoding.GetMaxByteCount(stringByteCount) / 4 * 4);
            byte[] bytes = reader.ReadBytes(stringByteCount);
            string result = encoding.GetString(bytes, 0, bytes.Length);

            // Trailing padding zeros are removed here; GetNullTerminatedString later cuts at any
            // earlier zero.
            return result.TrimEnd('\0');
        }
        protected virtual string GetUnicodeString(BinaryReader reader) {
            int stringByteCount = GetAvailableByteCount(reader, reader.ReadInt32());
            // Same widening as the code page 1200 branch of GetCodePageString, but always decoded
            // as UTF-16.
            stringByteCount = GetAvailableByteCount(reader, Encoding.Unicode.GetMaxByteCount(stringByteCount) / 4 * 4);
            byte[] bytes = reader.ReadBytes(stringByteCount);
            string result = Encoding.Unicode.GetString(bytes, 0, bytes.Length);

            return result.TrimEnd('\0');
        }

        /// <summary>
        /// Returns 0 for a zero or negative request; otherwise returns the smaller of the request
        /// and the remaining bytes. For example, a request of 50 with 10 bytes left gives 10.
        /// </summary>
        static int GetAvailableByteCount(BinaryReader reader, int byteCount) {
            if (byteCount <= 0)
                return 0;
            long available = Math.Max(0L, reader.BaseStream.Length - reader.BaseStream.Position);
            return (int)Math.Min((long)byteCount, available);
        }

        /// <summary>
        /// The offset is absolute here. The type word is skipped, the following 4-byte value is
        /// returned, and the position is restored so the table loop is not disturbed.
        /// </summary>
        protected virtual int GetCodePage(BinaryReader reader, int offset) {
            long oldPosition = reader.BaseStream.Position;
            reader.BaseStream.Seek(offset, SeekOrigin.Begin);

            reader.ReadInt32();
            int result = reader.ReadInt32();

            reader.BaseStream.Seek(oldPosition, SeekOrigin.Begin);

            return result;
        }

        /// <summary>
        /// Follows the table entry's offset from the section start, steps past the type word, reads
        /// a 32-bit value and returns to the table.
        /// </summary>
        protected virtual int GetVtI4Property(BinaryReader reader, int offset0) {
            int offset1 = reader.ReadInt32();
            long position = reader.BaseStream.Position;
            reader.BaseStream.Seek(offset1 + offset0, SeekOrigin.Begin);
            int typeDefinition = reader.ReadInt32();
            int result = reader.ReadInt32();
            reader.BaseStream.Seek(position, SeekOrigin.Begin);
            return result;
        }

        /// <summary>
        /// Reads the entry's offset from the table, jumps to section start + offset, decodes by the
        /// stored type, and restores the position. Types other than LPSTR and LPWSTR yield null.
        /// </summary>
        protected virtual string GetVtStringProperty(BinaryReader reader, int offset0) {
            int offset1 = reader.ReadInt32();
            long position = reader.BaseStream.Position;
            reader.BaseStream.Seek(offset1 + offset0, SeekOrigin.Begin);
            int typeDefinition = reader.ReadInt32();
            string result = null;
            switch (typeDefinition) {
                case IxriVik.Import.Doc.DocumentInfo.LPSTRType:
                    result = GetLPSTRProperty(reader);
                    break;
                case IxriVik.Import.Doc.DocumentInfo.LPWSTRType:
                    result = GetLPWSTRProperty(reader);
                    break;
            }
            reader.BaseStream.Seek(position, SeekOrigin.Begin);
            return result;
        }

        protected string GetLPSTRProperty(BinaryReader reader) {
            string unicodeString = GetCodePageString(reader);

            return GetNullTerminatedString(unicodeString);
        }

        protected string GetLPWSTRProperty(BinaryReader reader) {
            string unicodeString = GetUnicodeString(reader);

            return GetNullTerminatedString(unicodeString);
        }

        /// <summary>
        /// Keeps only the text before the first zero character, or the whole string when there is
        /// none.
        /// </summary>
        string GetNullTerminatedString(string unicodeString) {
            int nullTerminatorIndex = unicodeString.IndexOf('\0');
            if (nullTerminatorIndex < 0)
                return unicodeString;
            else
                return unicodeString.Substring(0, nullTerminatorIndex);
        }

        /// <summary>
        /// Rebuilt on every Write, so earlier entries never accumulate. The first entry is always
        /// the code page (identifier 1) set to UTF-8, matching the UTF-8 bytes that
        /// AddDocumentStringPropertyInfo stores.
        /// </summary>
        protected virtual void CreatedDocumentPropertiesInfo() {
            this.DocumentPropertiesInfo = new List<IxriVik.Import.Doc.DocumentPropertiesInfo>();
            this.DocumentPropertiesInfo.Add(new IxriVik.Import.Doc.DocumentPropertiesInfo(IxriVik.Import.Doc.DocumentInfo.CODEPAGEType, 1, BitConverter.GetBytes(Encoding.UTF8.CodePage)));
        }

        protected virtual byte[] GetString(byte[] buffer) {
            // Rounds up to the next multiple of 4 strictly above the length, so at least one zero
            // byte follows the text. For example, 5 bytes become 8, 4 become 8, and 3 become 4.
            int n = ((int)(Math.Floor((buffer.Length + DocumentInfo.fourBytesSize) / 4d))) * 4;
            byte[] result = new byte[n];
            buffer.CopyTo(result, 0);

            return result;
        }

        protected virtual int GetHeaderSize() {
            return this.byteOrder.Length + this.byteVersion.Length + this.systemIdentifier.Length + this.cLSID.Length;
        }

        /// <summary>
        /// The order of steps fixes the layout: header, set count, FMTID0, section offset, optional
        /// second set, section size, property count, then the table and values. The offsets
        /// computed below assume exactly this sequence.
        /// </summary>
        public virtual void Write(BinaryWriter writer) {
            Guard.ArgumentNotNull(writer, "writer");
            this.CreatedDocumentPropertiesInfo();
            writer.Write(this.byteOrder);
            writer.Write(this.byteVersion);
            writer.Write(this.systemIdentifier);
            writer.Write(this.cLSID);
            writer.Write(this.GetNumPropertySetsValue());
            writer.Write(this.FMTID0.ToByteArray());
            // With the 24-byte header, a 4-byte count and a 16-byte format ID, the position is 44
            // here, so offset0 is 48: the first byte after this offset word, where the section
            // begins.
            this.offset0 = this.GetOffset0Value((int)writer.BaseStream.Position);
            writer.Write(this.offset0);
            this.WriteFMTID1AndOffset1(writer);
            // Computed before any value is written, so it must agree with what WritePropertySet0
            // later emits.
            int propertySetSize = this.GetPropertySetSize();
            writer.Write(propertySetSize);
            writer.Write(this.DocumentPropertiesInfo.Count);
            this.WritePropertySet0(writer);
            this.WritePropertySet1(writer);
            // For example, at position 300 the seek moves 3795 bytes forward to 4095 and one zero
            // byte is written there, so the stream is 4096 bytes long.
            if (writer.BaseStream.Position <= docInfoSize) {
                writer.BaseStream.Seek(docInfoSize - writer.BaseStream.Position, SeekOrigin.Current);
                writer.BaseStream.WriteByte(0);
            }
        }

        protected virtual void WritePropertySet1(BinaryWriter writer) { }

        protected virtual void WriteFMTID1AndOffset1(BinaryWriter writer) { }

        protected virtual byte[] GetNumPropertySetsValue() {
            return BitConverter.GetBytes(numPropertySets1);
        }

        protected virtual int GetOffset0Value(int position) {
            return position + fourBytesSize;
        }

        protected virtual void WritePropertySet0(BinaryWriter writer) {
            // Value offsets start after the size/count words and the table. For example, with a
            // code page entry (8 bytes) and a 4-byte LPSTR (12 bytes), the table ends at 8 + 2 × 8
            // = 24, so the offsets are 24 and 32 and the section size is 44.
            int offset = propertySetSizeAndNumPropertiesSize + this.DocumentPropertiesInfo.Count * propertyIdentifierAndOffsetSize;
            foreach (DocumentPropertiesInfo item in this.DocumentPropertiesInfo) {
                writer.Write(item.Identifier);
                writer.Write(offset);
                offset += item.GetSize();
            }
            // Values are written in the same list order as the table, so each lands at the offset
            // recorded for it.
            foreach (DocumentPropertiesInfo info in this.DocumentPropertiesInfo)
                this.WriteProperty(writer, info);
        }

        protected virtual int GetPropertySetSize() {
            int size = propertySetSizeAndNumPropertiesSize + this.DocumentPropertiesInfo.Count * propertyIdentifierAndOffsetSize;
            foreach (DocumentPropertiesInfo info in this.DocumentPropertiesInfo) {
                size += info.GetSize();
            }
            return size;
        }

        /// <summary>
        /// Writes a 4-byte type, then for LPSTR only a 4-byte byte count, then the value bytes;
        /// GetSize mirrors this.
        /// </summary>
        protected virtual void WriteProperty(BinaryWriter writer, DocumentPropertiesInfo docPropertiesInfo) {
            writer.Write(docPropertiesInfo.Type);
            if (docPropertiesInfo.Type == IxriVik.Import.Doc.DocumentInfo.LPSTRType)
                writer.Write(docPropertiesInfo.Value.Length);
            writer.Write(docPropertiesInfo.Value);
        }

        /// <summary>
        /// Null or empty strings add no entry. Values are stored as UTF-8, padded by GetString to a
        /// multiple of 4.
        /// </summary>
        protected virtual void AddDocumentStringPropertyInfo(int type, byte identifier, string value) {
            if (String.IsNullOrEmpty(value))
                return;
            this.documentPropertiesInfo.Add(new DocumentPropertiesInfo(type, identifier, this.GetString(Encoding.UTF8.GetBytes(value))));
        }

        /// <summary>
        /// Zero and negative values add no entry.
        /// </summary>
        protected virtual void AddDocumentInt32PropertyInfo(byte identifier, int value) {
            if (!(value > 0))
                return;
            this.documentPropertiesInfo.Add(new DocumentPropertiesInfo(I4Type, identifier, BitConverter.GetBytes(value)));
        }
    }
}
