/*
 * Reads and writes a binary property set that holds document summary fields and, in an optional
 * second section, named custom properties. FromStream calls Read. The base class parses the first
 * section using the id-to-setter map from CreateImportedPropertiesDictionary. When the stream's
 * second format id matches FMTID1, Read walks that section's id/offset table, resolves names from
 * its dictionary and converts each value with the type converters. On writing, the overrides add
 * the second section and count it in the header only when CustomProperties is non-empty,
 * rebuilding its layout from CustomProperties each time. Offsets inside the second section are
 * relative to Offset1 on both the read and the write side.
 */
namespace CYMENEX.IxriVik.Import.Doc
{
    using CYMENEX.IxriVik.Model;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Text;

    public class DocumentSummaryInfo : DocumentInfo
    {
        /// <summary>
        /// Bit added to a property's id to mark the entry that holds its link target. Read clears
        /// it with the mask -16777217, the complement of this bit, so 0x1000003 reads back as 3.
        /// </summary>
        private const int linkFlag = 0x1000000;
        /// <summary>
        /// Byte size of the entry count that opens the name dictionary, used when locating the
        /// first value after the names.
        /// </summary>
        private readonly int customPropertiesCountSize = 4;
        private const int codePagePropertyId = 1;
        private const int defaultPropertiesCount = 2;
        private string category;
        private string contentStatus;
        private string language;
        private string version;
        private string company;
        private string manager;
        private int appVersion;
        private readonly CustomProperties customProperties;
        /// <summary>
        /// Layout of the custom section, rebuilt before each write: the code page entry first, then
        /// one entry per property, each followed by a link entry when the property has a link
        /// target.
        /// </summary>
        private readonly List<DocumentCustomPropertiesInfo> customPropertiesInfoList;
        /// <summary>
        /// Maps a type code, read as the first Int32 of a stored value, to a reader for the rest of
        /// that value. It is filled by CreateTypeConverters only when a custom section is read.
        /// </summary>
        private Dictionary<int, Func<BinaryReader, CustomPropertyValue>> typeConverters;
        private const byte GKPIDDSI_CATEGORY = 2;
        private const byte GKPIDDSI_PRESFORMAT = 3;
        private const byte GKPIDDSI_BYTECOUNT = 4;
        private const byte GKPIDDSI_LINECOUNT = 5;
        private const byte GKPIDDSI_PARACOUNT = 6;
        private const byte GKPIDDSI_SLIDECOUNT = 7;
        private const byte GKPIDDSI_NOTECOUNT = 8;
        private const byte GKPIDDSI_HIDDENCOUNT = 9;
        private const byte GKPIDDSI_MMCLIPCOUNT = 10;
        private const byte GKPIDDSI_SCALE = 11;
        private const byte GKPIDDSI_HEADINGPAIR = 12;
        private const byte GKPIDDSI_DOCPARTS = 13;
        private const byte GKPIDDSI_MANAGER = 14;
        private const byte GKPIDDSI_COMPANY = 15;
        private const byte GKPIDDSI_LINKSDIRTY = 0x10;
        private const byte GKPIDDSI_CCHWITHSPACES = 0x11;
        private const byte GKPIDDSI_SHAREDDOC = 0x13;
        private const byte GKPIDDSI_LINKBASE = 20;
        private const byte GKPIDDSI_HLINKS = 0x15;
        private const byte GKPIDDSI_HYPERLINKSCHANGED = 0x16;
        private const byte GKPIDDSI_VERSION = 0x17;
        private const byte GKPIDDSI_DIGSIG = 0x18;
        private const byte GKPIDDSI_CONTENTTYPE = 0x1a;
        private const byte GKPIDDSI_CONTENTSTATUS = 0x1b;
        private const byte GKPIDDSI_LANGUAGE = 0x1c;
        private const byte GKPIDDSI_DOCVERSION = 0x1d;

        /// <summary>
        /// Read seeks to stored offsets, so the reader's stream must support seeking.
        /// </summary>
        public static DocumentSummaryInfo FromStream(BinaryReader reader)
        {
            DocumentSummaryInfo info = new DocumentSummaryInfo();
            info.Read(reader);
            return info;
        }

        public DocumentSummaryInfo()
        {
            this.customProperties = new CustomProperties();
            this.customPropertiesInfoList = new List<DocumentCustomPropertiesInfo>();
        }

        public string Category
        {
            get => 
                this.category;
            protected internal set => 
                this.category = value;
        }

        public string ContentStatus
        {
            get => 
                this.contentStatus;
            protected internal set => 
                this.contentStatus = value;
        }

        public string Language
        {
            get => 
                this.language;
            protected internal set => 
                this.language = value;
        }

        public string Version
        {
            get => 
                this.version;
            protected internal set => 
                this.version = value;
        }

        public string Company
        {
            get => 
                this.company;
            protected internal set => 
                this.company = value;
        }

        public string Manager
        {
            get => 
                this.manager;
            protected internal set => 
                this.manager = value;
        }

        public int AppVersion
        {
            get => 
                this.appVersion;
            protected internal set => 
                this.appVersion = value;
        }

        public CustomProperties CustomProperties =>
            this.customProperties;

        protected override Guid FMTID0 =>
            new Guid("{D5CDD502-2E9C-101B-9397-08002B2CF9AE}");

        /// <summary>
        /// Read parses the custom section only when the stream's second format id equals this
        /// value. WriteFMTID1AndOffset1 writes it in front of the section offset.
        /// </summary>
        protected override Guid FMTID1 =>
            new Guid("{D5CDD505-2E9C-101B-9397-08002B2CF9AE}");

        protected override void Read(BinaryReader reader)
        {
            base.Read(reader);
            if (this.FMTID1.Equals(base.CurrentfMTID1))
            {
                this.CreateTypeConverters();
                reader.BaseStream.Seek((long) base.Offset1, SeekOrigin.Begin);
                // Skips the stored section size; the table's end is derived from the entry count
                // instead.
                reader.ReadInt32();
                Dictionary<int, DocumentCustomPropertiesInfo> dictionary = new Dictionary<int, DocumentCustomPropertiesInfo>();
                int num = reader.ReadInt32();
                if (num > 0)
                {
                    // Reads 8-byte id/offset pairs up to Offset1 + 8 + num * 8. For example, num =
                    // 4 stops 40 bytes past Offset1.
                    while (((base.Offset1 + 8) + (num * 8)) > reader.BaseStream.Position)
                    {
                        int id = reader.ReadInt32();
                        // Clearing the link bit lets a link entry land on the same key as its
                        // property. When a key is seen a second time, that entry's offset is kept
                        // as OffsetLink.
                        id &= -16777217;
                        int offsetLink = reader.ReadInt32();
                        if (this.CheckPropertyId(id))
                        {
                            if (dictionary.ContainsKey(id))
                            {
                                dictionary[id].OffsetLink = offsetLink;
                            }
                            else
                            {
                                dictionary.Add(id, new DocumentCustomPropertiesInfo(id, offsetLink));
                            }
                        }
                    }
                    // The reader now stands just past the table. This is where the writer places
                    // the dictionary (see GetOffsetBeforeNames), which begins with its entry
                    // count.
                    int num3 = reader.ReadInt32();
                    if (dictionary.ContainsKey(1))
                    {
                        // Id 1 carries the code page, which GetCodePageString needs to decode the
                        // names that follow.
                        base.CodePage = base.GetCodePage(reader, base.Offset1 + dictionary[1].Offset);
                    }
                    // The table also lists the dictionary and code page entries, so a consistent
                    // name count is smaller than num. Otherwise no names are read.
                    if (num3 < num)
                    {
                        while (num3 > 0)
                        {
                            // Each dictionary entry is an id followed by a name.
                            // AddCustomProperties jumps away to the value but returns the stream
                            // here, so the next entry can be read in place.
                            int position = reader.ReadInt32();
                            string codePageString = this.GetCodePageString(reader);
                            if (dictionary.ContainsKey(position))
                            {
                                this.AddCustomProperties(reader, codePageString, dictionary[position]);
                            }
                            num3--;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Masked ids with the top bit set are negative, so they are left out of the table.
        /// </summary>
        protected internal bool CheckPropertyId(int id) => 
            id >= 0;

        protected internal void AddCustomProperties(BinaryReader reader, string name, DocumentCustomPropertiesInfo info)
        {
            // The saved position is restored on both paths, which keeps Read's dictionary loop
            // aligned.
            long position = reader.BaseStream.Position;
            reader.BaseStream.Seek((long) (base.Offset1 + info.Offset), SeekOrigin.Begin);
            int key = reader.ReadInt32();
            // A property whose type code has no converter is skipped and not added.
            if (!this.typeConverters.ContainsKey(key))
            {
                reader.BaseStream.Seek(position, SeekOrigin.Begin);
            }
            else
            {
                // C# evaluates arguments left to right. The value is therefore converted while the
                // stream sits just after its type code, before GetLinkTarget moves the stream.
                this.customProperties[name] = new CustomProperty(this.typeConverters[key](reader), this.GetLinkTarget(info.OffsetLink, reader));
                reader.BaseStream.Seek(position, SeekOrigin.Begin);
            }
        }

        protected internal string GetLinkTarget(int offsetLink, BinaryReader reader)
        {
            string codePageString = null;
            // A zero or negative offset means the property has no link, and null is returned.
            if (offsetLink > 0)
            {
                reader.BaseStream.Seek((long) (offsetLink + base.Offset1), SeekOrigin.Begin);
                // Skips the link entry's type code; the target is always read as a code page
                // string.
                reader.ReadInt32();
                codePageString = this.GetCodePageString(reader);
            }
            return codePageString;
        }

        protected virtual void CreateTypeConverters()
        {
            this.typeConverters = new Dictionary<int, Func<BinaryReader, CustomPropertyValue>>();
            // Codes 30 and 0x1f go to the single-byte and wide string readers. Codes 3, 5 and 11
            // read an Int32, a Double and a Boolean, which convert implicitly to
            // CustomPropertyValue.
            this.typeConverters.Add(30, reader => this.GetLPSTRProperty(reader));
            this.typeConverters.Add(0x1f, reader => this.GetLPWSTRProperty(reader));
            this.typeConverters.Add(3, reader => reader.ReadInt32());
            this.typeConverters.Add(5, reader => reader.ReadDouble());
            this.typeConverters.Add(11, reader => reader.ReadBoolean());
            // Code 0x40 is an 8-byte file time that DateTime.FromFileTime turns into local time.
            this.typeConverters.Add(0x40, reader => DateTime.FromFileTime(BitConverter.ToInt64(reader.ReadBytes(8), 0)));
        }

        protected override void CreateImportedPropertiesDictionary()
        {
            // Keys are first-section property ids. Entries that only call ReadInt32 consume a
            // value and discard it. Ids 2, 14, 15, 0x17, 0x1b, 0x1c and 0x1d fill the fields
            // behind the public properties.
            base.ImportedPropertiesDictionary = new Dictionary<int, DocumentInfo.setProperty>();
            // The code page is found at an offset read from the stream and added to the given
            // offset.
            base.ImportedPropertiesDictionary.Add(1, (binaryReader, offset) => base.CodePage = base.GetCodePage(binaryReader, offset + binaryReader.ReadInt32()));
            base.ImportedPropertiesDictionary.Add(2, (binaryReader, offset) => this.category = base.GetVtStringProperty(binaryReader, offset));
            base.ImportedPropertiesDictionary.Add(3, (binaryReader, offset) => binaryReader.ReadInt32());
            base.ImportedPropertiesDictionary.Add(4, (binaryReader, offset) => binaryReader.ReadInt32());
            base.ImportedPropertiesDictionary.Add(5, (binaryReader, offset) => binaryReader.ReadInt32());
            base.ImportedPropertiesDictionary.Add(6, (binaryReader, offset) => binaryReader.ReadInt32());
            base.ImportedPropertiesDictionary.Add(7, (binaryReader, offset) => binaryReader.ReadInt32());
            base.ImportedPropertiesDictionary.Add(8, (binaryReader, offset) => binaryReader.ReadInt32());
            base.ImportedPropertiesDictionary.Add(9, (binaryReader, offset) => binaryReader.ReadInt32());
            base.ImportedPropertiesDictionary.Add(10, (binaryReader, offset) => binaryReader.ReadInt32());
            base.ImportedPropertiesDictionary.Add(11, (binaryReader, offset) => binaryReader.ReadInt32());
            base.ImportedPropertiesDictionary.Add(12, (binaryReader, offset) => binaryReader.ReadInt32());
            base.ImportedPropertiesDictionary.Add(13, (binaryReader, offset) => binaryReader.ReadInt32());
            base.ImportedPropertiesDictionary.Add(14, (binaryReader, offset) => this.manager = base.GetVtStringProperty(binaryReader, offset));
            base.ImportedPropertiesDictionary.Add(15, (binaryReader, offset) => this.company = base.GetVtStringProperty(binaryReader, offset));
            base.ImportedPropertiesDictionary.Add(0x10, (binaryReader, offset) => binaryReader.ReadInt32());
            base.ImportedPropertiesDictionary.Add(0x11, (binaryReader, offset) => binaryReader.ReadInt32());
            base.ImportedPropertiesDictionary.Add(0x13, (binaryReader, offset) => binaryReader.ReadInt32());
            base.ImportedPropertiesDictionary.Add(20, (binaryReader, offset) => binaryReader.ReadInt32());
            base.ImportedPropertiesDictionary.Add(0x15, (binaryReader, offset) => binaryReader.ReadInt32());
            base.ImportedPropertiesDictionary.Add(0x16, (binaryReader, offset) => binaryReader.ReadInt32());
            base.ImportedPropertiesDictionary.Add(0x17, (binaryReader, offset) => this.appVersion = base.GetVtI4Property(binaryReader, offset));
            base.ImportedPropertiesDictionary.Add(0x18, (binaryReader, offset) => binaryReader.ReadInt32());
            base.ImportedPropertiesDictionary.Add(0x1a, (binaryReader, offset) => binaryReader.ReadInt32());
            base.ImportedPropertiesDictionary.Add(0x1b, (binaryReader, offset) => this.contentStatus = base.GetVtStringProperty(binaryReader, offset));
            base.ImportedPropertiesDictionary.Add(0x1c, (binaryReader, offset) => this.language = base.GetVtStringProperty(binaryReader, offset));
            base.ImportedPropertiesDictionary.Add(0x1d, (binaryReader, offset) => this.version = base.GetVtStringProperty(binaryReader, offset));
        }

        /// <summary>
        /// Appends this class's fields to the first-section list built by the base. Strings use
        /// type 0x1e, the code the reader sends to GetLPSTRProperty, and AppVersion is written as
        /// an Int32 under id 0x17.
        /// </summary>
        protected override void CreatedDocumentPropertiesInfo()
        {
            base.CreatedDocumentPropertiesInfo();
            base.AddDocumentStringPropertyInfo(0x1e, 2, this.category);
            base.AddDocumentStringPropertyInfo(0x1e, 0x1b, this.contentStatus);
            base.AddDocumentStringPropertyInfo(0x1e, 0x1c, this.language);
            base.AddDocumentStringPropertyInfo(0x1e, 0x1d, this.version);
            base.AddDocumentStringPropertyInfo(0x1e, 15, this.company);
            base.AddDocumentStringPropertyInfo(0x1e, 14, this.manager);
            base.AddDocumentInt32PropertyInfo(0x17, this.appVersion);
        }

        protected override void WriteFMTID1AndOffset1(BinaryWriter writer)
        {
            // Without custom properties this header entry is omitted, matching the single-section
            // count from GetNumPropertySetsValue and the smaller offset from GetOffset0Value.
            if (this.ShouldCustomPropertiesExport())
            {
                writer.Write(this.FMTID1.ToByteArray());
                // The second section starts right after the first, so its offset is Offset0 plus
                // the size of the first section.
                int num = base.Offset0 + this.GetPropertySetSize();
                writer.Write(num);
            }
        }

        protected override byte[] GetNumPropertySetsValue() => 
            this.ShouldCustomPropertiesExport() ? BitConverter.GetBytes(2) : BitConverter.GetBytes(1);

        protected override int GetOffset0Value(int position)
        {
            int num = position + 4;
            if (this.ShouldCustomPropertiesExport())
            {
                // The 20 bytes are the 16-byte format id and the 4-byte offset that
                // WriteFMTID1AndOffset1 writes.
                num += 20;
            }
            return num;
        }

        /// <summary>
        /// Appends one zero byte as a terminator; "Foo" grows from 3 UTF-8 bytes to 4.
        /// </summary>
        protected virtual byte[] GetDictionaryString(byte[] buffer)
        {
            int length = buffer.Length + 1;
            byte[] dst = new byte[length];
            buffer.CopyTo(dst, 0);
            return dst;
        }

        /// <summary>
        /// This is where the dictionary starts. The section size and count take 8 bytes, and each
        /// entry takes an 8-byte id/offset pair. With 3 properties, one of them linked, that is 8 +
        /// 6 * 8 = 56.
        /// </summary>
        protected virtual int GetOffsetBeforeNames() => 
            8 + (this.GetCustomPropertiesCommonCount() * 8);

        /// <summary>
        /// Adds the dictionary's 4-byte count and its names, giving the offset of the first value.
        /// </summary>
        protected virtual int GetOffsetAfterNames(int currentOffset) => 
            (currentOffset + this.customPropertiesCountSize) + this.GetDictionarySectorSize();

        /// <summary>
        /// Each name costs a 4-byte id, a 4-byte length and its terminated UTF-8 bytes, so "Foo"
        /// takes 12. This must match what WriteCustomPropertiesNames writes.
        /// </summary>
        protected virtual int GetDictionarySectorSize()
        {
            int num = 0;
            foreach (string str in this.customProperties.Names)
            {
                num += 8 + this.GetDictionaryString(Encoding.UTF8.GetBytes(str)).Length;
            }
            return num;
        }

        /// <summary>
        /// Ids and offsets are assigned here. The code page gets id 1, and properties get 2 upward
        /// in Names order. Offsets run on by GetSize from the first byte after the dictionary.
        /// GetDictionarySectorSize and WriteCustomPropertiesNames walk Names in the same order.
        /// </summary>
        protected void CreatedDocumentCutomPropertiesInfo()
        {
            this.customPropertiesInfoList.Clear();
            int id = 1;
            int currentOffset = this.GetOffsetAfterNames(this.GetOffsetBeforeNames());
            DocumentCustomPropertiesInfo item = new DocumentCustomPropertiesInfo(1, currentOffset) {
                Type = 2,
                Value = BitConverter.GetBytes(Encoding.UTF8.CodePage)
            };
            this.customPropertiesInfoList.Add(item);
            id++;
            currentOffset += item.GetSize();
            foreach (string str in this.customProperties.Names)
            {
                DocumentCustomPropertiesInfo info2 = this.GetDocumentCustomPropertiesInfo(id, currentOffset, str);
                currentOffset += info2.GetSize();
                this.customPropertiesInfoList.Add(info2);
                if (this.customProperties[str].LinkTarget != null)
                {
                    // The link entry reuses the property's id plus linkFlag. Read masks that bit
                    // away to pair the two entries again.
                    DocumentCustomPropertiesInfo info3 = new DocumentCustomPropertiesInfo(id + linkFlag, currentOffset);
                    info3.Value = this.GetString(Encoding.UTF8.GetBytes(this.customProperties[str].LinkTarget));
                    info3.Type = 30;
                    currentOffset += info3.GetSize();
                    this.customPropertiesInfoList.Add(info3);
                }
                // Ids advance once per property, so a link entry never takes an id of its own.
                id++;
            }
        }

        /// <summary>
        /// This one check decides the section count, the header entry and whether the second
        /// section is written at all.
        /// </summary>
        protected virtual bool ShouldCustomPropertiesExport() => 
            this.customProperties.Count > 0;

        protected override void WritePropertySet1(BinaryWriter writer)
        {
            if (this.ShouldCustomPropertiesExport())
            {
                this.CreatedDocumentCutomPropertiesInfo();
                // Values follow one another in list order, so the section size is where the last
                // value ends.
                DocumentCustomPropertiesInfo last = this.customPropertiesInfoList[this.customPropertiesInfoList.Count - 1];
                writer.Write(last.Offset + last.GetSize());
                writer.Write(this.GetCustomPropertiesCommonCount());
                // The dictionary's own table entry has id 0. It is not in
                // customPropertiesInfoList, which is one of the two extra entries
                // GetCustomPropertiesCommonCount adds.
                writer.Write(0);
                writer.Write(this.GetOffsetBeforeNames());
                foreach (DocumentCustomPropertiesInfo info in this.customPropertiesInfoList)
                {
                    writer.Write(info.Identifier);
                    writer.Write(info.Offset);
                }
                // Names and then values are written in list order, matching the offsets computed
                // beforehand.
                this.WriteCustomPropertiesNames(writer);
                foreach (DocumentCustomPropertiesInfo info2 in this.customPropertiesInfoList)
                {
                    base.WriteProperty(writer, info2);
                }
            }
        }

        protected internal void WriteCustomPropertiesNames(BinaryWriter writer)
        {
            // This count equals the number of entries written below. Only entries made by
            // GetDocumentCustomPropertiesInfo carry a Name; the code page and link entries do not.
            writer.Write(this.customProperties.Count);
            foreach (DocumentCustomPropertiesInfo info in this.customPropertiesInfoList)
            {
                if (info.Name != null)
                {
                    writer.Write(info.Identifier);
                    byte[] dictionaryString = this.GetDictionaryString(Encoding.UTF8.GetBytes(info.Name));
                    writer.Write(dictionaryString.Length);
                    writer.Write(dictionaryString);
                }
            }
        }

        /// <summary>
        /// Converts one property into its stored bytes and type code. Its size, taken from GetSize,
        /// decides where the next entry starts.
        /// </summary>
        protected virtual DocumentCustomPropertiesInfo GetDocumentCustomPropertiesInfo(int id, int currentOffset, string name)
        {
            CustomProperty property = this.customProperties[name];
            DocumentCustomPropertiesInfo info = new DocumentCustomPropertiesInfo(id, currentOffset) {
                Name = name
            };
            switch (property.Value.Type)
            {
                case CustomPropertyValueType.Integer:
                    info.Value = BitConverter.GetBytes(property.Value.IntegerValue);
                    info.Type = 3;
                    break;

                case CustomPropertyValueType.Double:
                    info.Value = BitConverter.GetBytes(property.Value.DoubleValue);
                    info.Type = 5;
                    break;

                case CustomPropertyValueType.Boolean:
                    info.Value = BitConverter.GetBytes(property.Value.BooleanValue);
                    info.Type = 11;
                    break;

                case CustomPropertyValueType.DateTime:
                    // Dates are stored as UTC file times, the 8-byte form that the 0x40 converter
                    // reads back.
                    info.Value = BitConverter.GetBytes(property.Value.DateTimeValue.ToFileTimeUtc());
                    info.Type = 0x40;
                    break;

                case CustomPropertyValueType.UnicodeString:
                    // Strings are stored as UTF-8 with type 30, consistent with the UTF-8 code
                    // page entry written first.
                    info.Value = this.GetString(Encoding.UTF8.GetBytes(property.Value.ToString(CultureInfo.InvariantCulture)));
                    info.Type = 30;
                    break;
            }
            // The link target itself is written as a separate entry by
            // CreatedDocumentCutomPropertiesInfo.
            info.Link = property.LinkTarget;
            return info;
        }

        /// <summary>
        /// Counts the table entries: one per property, one per link, plus the dictionary and the
        /// code page. For example, 3 properties with 1 link gives 3 + 1 + 2 = 6.
        /// </summary>
        protected internal int GetCustomPropertiesCommonCount()
        {
            int num = 0;
            foreach (string str in this.customProperties.Names)
            {
                if (this.customProperties[str].LinkTarget != null)
                {
                    num++;
                }
            }
            return ((num + this.customProperties.Count) + 2);
        }
    }
}
