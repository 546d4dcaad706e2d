/*
 * Holds a document's summary-information strings and maps them to and from property identifiers in
 * the DocumentInfo format. FromStream creates an instance and runs the base Read, which builds the
 * handler table here and passes each table entry to it. The base Write calls
 * CreatedDocumentPropertiesInfo to turn the current string fields back into entries. Only the
 * string properties are kept; the other identifiers are recognised only so the table walk stays
 * aligned.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing.Imaging;

namespace CYMENEX.IxriVik.Import.Doc {
    public class SummaryInfo : DocumentInfo {
        #region PropertyIDConstants
        const byte GKPIDSI_TITLE = 0x02;
        const byte GKPIDSI_SUBJECT = 0x03;
        const byte GKPIDSI_AUTHOR = 0x04;
        const byte GKPIDSI_KEYWORDS = 0x05;
        const byte GKPIDSI_COMMENTS = 0x06;
        const byte GKPIDSI_TEMPLATE = 0x07;
        const byte GKPIDSI_LASTAUTHOR = 0x08;
        const byte GKPIDSI_REVNUMBER = 0x09;
        const byte GKPIDSI_EDITTIME = 0x0A;
        const byte GKPIDSI_LASTPRINTED = 0x0B;
        const byte GKPIDSI_CREATE_DTM = 0x0C;
        const byte GKPIDSI_LASTSAVE_DTM = 0x0D;
        const byte GKPIDSI_PAGECOUNT = 0x0E;
        const byte GKPIDSI_WORDCOUNT = 0x0F;
        const byte GKPIDSI_CHARCOUNT = 0x10;
        const byte GKPIDSI_THUMBNAIL = 0x11;
        const byte GKPIDSI_APPNAME = 0x12;
        const byte GKPIDSI_DOC_SECURITY = 0x13;
        #endregion

        public static SummaryInfo FromStream(BinaryReader reader) {
            SummaryInfo result = new SummaryInfo();
            result.Read(reader);
            return result;
        }

        /// <summary>
        /// The author identifier fills creator and the comments identifier fills description; the
        /// other fields follow their identifiers directly.
        /// </summary>
        string title;
        string subject;
        string keywords;
        string description;
        string creator;
        string lastModifiedBy;
        string template;
        string application;
        #region Properties
        public string Title { get { return title; } protected internal set { title = value; } }
        public string Subject { get { return subject; } protected internal set { subject = value; } }
        public string Keywords { get { return keywords; } protected internal set { keywords = value; } }
        public string Description { get { return description; } protected internal set { description = value; } }
        public string Creator { get { return creator; } protected internal set { creator = value; } }
        public string LastModifiedBy { get { return lastModifiedBy; } protected internal set { lastModifiedBy = value; } }
        public string Application { get { return application; } protected internal set { application = value; } }
        public string Template { get { return template; } protected internal set { template = value; } }
        #endregion

        /// <summary>
        /// Read compares the stream's first format ID with this value and reads no property when
        /// they differ; Write emits it as the first format ID.
        /// </summary>
        protected override Guid FMTID0 { get { return new Guid("F29F85E0-4FF9-1068-AB91-08002B27B3D9"); } }

        /// <summary>
        /// Each handler starts just after a 4-byte identifier and must consume exactly the
        /// following 4-byte offset, because the base loop ends by comparing the stream position
        /// with the table's end. Dictionary.Add would throw on a repeated key, so every identifier
        /// here is distinct.
        /// </summary>
        protected override void CreateImportedPropertiesDictionary() {
            ImportedPropertiesDictionary = new Dictionary<int, setProperty>();
            // The entry's offset plus the section start gives the absolute position that
            // GetCodePage needs. Strings are decoded with CodePage, so this entry only affects
            // string entries that come after it in the table.
            ImportedPropertiesDictionary.Add(GKPIDSI_CODEPAGE, delegate(BinaryReader binaryReader, int offset) { this.CodePage = this.GetCodePage(binaryReader, offset + binaryReader.ReadInt32()); });
            // GetVtStringProperty returns null for value types other than LPSTR and LPWSTR, and
            // that null replaces any previous title.
            ImportedPropertiesDictionary.Add(GKPIDSI_TITLE, delegate(BinaryReader binaryReader, int offset) { this.title = this.GetVtStringProperty(binaryReader, offset); });
            ImportedPropertiesDictionary.Add(GKPIDSI_SUBJECT, delegate(BinaryReader binaryReader, int offset) { this.subject = this.GetVtStringProperty(binaryReader, offset); });
            ImportedPropertiesDictionary.Add(GKPIDSI_AUTHOR, delegate(BinaryReader binaryReader, int offset) { this.creator = this.GetVtStringProperty(binaryReader, offset); });
            ImportedPropertiesDictionary.Add(GKPIDSI_KEYWORDS, delegate(BinaryReader binaryReader, int offset) { this.keywords = this.GetVtStringProperty(binaryReader, offset); });
            ImportedPropertiesDictionary.Add(GKPIDSI_COMMENTS, delegate(BinaryReader binaryReader, int offset) { this.description = this.GetVtStringProperty(binaryReader, offset); });
            ImportedPropertiesDictionary.Add(GKPIDSI_TEMPLATE, delegate(BinaryReader binaryReader, int offset) { this.template = this.GetVtStringProperty(binaryReader, offset); });
            ImportedPropertiesDictionary.Add(GKPIDSI_LASTAUTHOR, delegate(BinaryReader binaryReader, int offset) { this.lastModifiedBy = this.GetVtStringProperty(binaryReader, offset); });
            // This handler and the others like it read only the offset word and drop it, so the
            // values of these properties are not kept but the table walk stays aligned.
            ImportedPropertiesDictionary.Add(GKPIDSI_REVNUMBER, delegate(BinaryReader binaryReader, int offset) { int value = binaryReader.ReadInt32(); });
            ImportedPropertiesDictionary.Add(GKPIDSI_EDITTIME, delegate(BinaryReader binaryReader, int offset) { int value = binaryReader.ReadInt32(); });
            ImportedPropertiesDictionary.Add(GKPIDSI_LASTPRINTED, delegate(BinaryReader binaryReader, int offset) { int value = binaryReader.ReadInt32(); });
            ImportedPropertiesDictionary.Add(GKPIDSI_CREATE_DTM, delegate(BinaryReader binaryReader, int offset) { int value = binaryReader.ReadInt32(); });
            ImportedPropertiesDictionary.Add(GKPIDSI_LASTSAVE_DTM, delegate(BinaryReader binaryReader, int offset) { int value = binaryReader.ReadInt32(); });
            ImportedPropertiesDictionary.Add(GKPIDSI_PAGECOUNT, delegate(BinaryReader binaryReader, int offset) { int value = binaryReader.ReadInt32(); });
            ImportedPropertiesDictionary.Add(GKPIDSI_WORDCOUNT, delegate(BinaryReader binaryReader, int offset) { int value = binaryReader.ReadInt32(); });
            ImportedPropertiesDictionary.Add(GKPIDSI_CHARCOUNT, delegate(BinaryReader binaryReader, int offset) { int value = binaryReader.ReadInt32(); });
            ImportedPropertiesDictionary.Add(GKPIDSI_THUMBNAIL, delegate(BinaryReader binaryReader, int offset) { int value = binaryReader.ReadInt32(); });
            // Decoded like the other strings and written back under the same identifier by
            // CreatedDocumentPropertiesInfo.
            ImportedPropertiesDictionary.Add(GKPIDSI_APPNAME, delegate(BinaryReader binaryReader, int offset) { this.application = this.GetVtStringProperty(binaryReader, offset); });
            ImportedPropertiesDictionary.Add(GKPIDSI_DOC_SECURITY, delegate(BinaryReader binaryReader, int offset) { int value = binaryReader.ReadInt32(); });
        }

        /// <summary>
        /// Entries follow the code page in the order of these calls, not in identifier order, and
        /// the base Write assigns offsets in that order. Null or empty fields are left out. For
        /// example, with only a title of "Report", the list holds the code page plus an LPSTR whose
        /// 6 UTF-8 bytes pad to 8, giving an entry size of 16.
        /// </summary>
        protected override void CreatedDocumentPropertiesInfo() {
            base.CreatedDocumentPropertiesInfo();
            this.AddDocumentStringPropertyInfo(LPSTRType, GKPIDSI_TITLE, this.title);
            this.AddDocumentStringPropertyInfo(LPSTRType, GKPIDSI_SUBJECT, this.subject);
            this.AddDocumentStringPropertyInfo(LPSTRType, GKPIDSI_AUTHOR, this.creator);
            this.AddDocumentStringPropertyInfo(LPSTRType, GKPIDSI_KEYWORDS, this.keywords);
            this.AddDocumentStringPropertyInfo(LPSTRType, GKPIDSI_COMMENTS, this.description);
            this.AddDocumentStringPropertyInfo(LPSTRType, GKPIDSI_LASTAUTHOR, this.lastModifiedBy);
            this.AddDocumentStringPropertyInfo(LPSTRType, GKPIDSI_APPNAME, this.application);
            this.AddDocumentStringPropertyInfo(LPSTRType, GKPIDSI_TEMPLATE, this.template);
        }
    }
}
