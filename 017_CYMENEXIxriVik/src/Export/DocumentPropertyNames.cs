using System;
using System.Collections.Generic;
using System.ComponentModel;
using CYMENEX.IxriVik.Import.OpenXml;

namespace CYMENEX.IxriVik.Export {
    #region DocumentPropertyNames
    /// <summary>
    /// DefaultValue marks All for designers and serializers only. An uninitialized field still
    /// holds None (0).
    /// </summary>
    [Flags]
    [DefaultValue(DocumentPropertyNames.All)]
    public enum DocumentPropertyNames {
        /// <summary>
        /// <para>
        /// Specifies the set of document properties that are not specified in the
        /// document package. Enum is flags based, use "or" operator to specify
        /// multiple values. 
        /// </para>
        /// </summary>
        None = 0x0000,
        /// <summary>
        /// <para>
        /// Document category. 
        /// </para>
        /// </summary>
        Category = 0x0001,
        /// <summary>
        /// <para>
        /// This property specifies the context of the part.
        /// </para>
        /// </summary>
        ContentStatus = 0x0002,
        /// <summary>
        /// <para>
        /// Specifies contentType of the part. Values may be determined by an organization
        /// or it may use one of the predefined types.
        /// </para>
        /// </summary>
        ContentType = 0x0004,
        /// <summary>
        /// <para>
        /// Date and time of when the part was created. 
        /// </para>
        /// </summary>
        Created = 0x0008,
        /// <summary>
        /// <para>
        /// Name of the original author. 
        /// </para>
        /// </summary>
        Creator = 0x0010,
        /// <summary>
        /// <para>
        /// Description that may include abstract, table of contents or/and a
        /// brief summary. 
        /// </para>
        /// </summary>
        Description = 0x0020,
        /// <summary>
        /// <para>
        /// String to uniquely identify an object.
        /// </para>
        /// </summary>
        Identifier = 0x0040,
        /// <summary>
        /// <para>
        /// List of keywords that is formatted similarly to list of keywords in HTML.
        /// </para>
        /// </summary>
        Keywords = 0x0080,
        /// <summary>
        /// <para>
        /// Language of the intellectual content in RFC 3066 format. 
        /// </para>
        /// </summary>
        Language = 0x0100,
        /// <summary>
        /// <para>
        /// Name of the person who was the last to modify the part. 
        /// </para>
        /// </summary>
        LastModifiedBy = 0x0200,
        /// <summary>
        /// <para>
        /// Date and time of when the part was last printed. 
        /// </para>
        /// </summary>
        LastPrinted = 0x0400,
        /// <summary>
        /// <para>
        /// Date and time of when the part was last modified. 
        /// </para>
        /// </summary>
        Modified = 0x0800,
        /// <summary>
        /// <para>
        /// Revision number of the part. 
        /// </para>
        /// </summary>
        Revision = 0x1000,
        /// <summary>
        /// <para>
        /// Description of the resource, or subject of the content. 
        /// </para>
        /// </summary>
        Subject = 0x2000,
        /// <summary>
        /// <para>
        /// (Title) Short name by which the content is formally known without filename, extension
        /// and path.
        /// </para>
        /// </summary>
        Title = 0x4000,
        /// <summary>
        /// <para>
        /// Version number of the format (i.e. Word, Excel, PowerPoint, Visio
        /// or Project) the document will need to be saved in. This contrasts
        /// with the "Revision" property that indicates the number of times a
        /// document has been saved. 
        /// </para>
        /// </summary>
        Version = 0x8000,
        /// <summary>
        /// <para>
        /// Name of the application that originally created the document.
        /// It is saved in extended properties xml file. This element is optional.
        /// </para>
        /// </summary>
        Application = 0x0001 << 16, // 65536
        /// <summary>
        /// <para>
        /// Version of the application that is saved into extended properties
        /// It is saved in extended properties xml file. This element is optional.
        /// </para>
        /// </summary>
        AppVersion = 0x0002 << 16, // 131072
        /// <summary>
        /// <para>
        /// Company for which the document was written.
        /// </para>
        /// </summary>
        Company = 0x0004 << 16, // 262144
        /// <summary>
        /// <para>
        /// Manager of the author of the document.
        /// </para>
        /// </summary>
        Manager = 0x0008 << 16, // 524288
        /// <summary>
        /// <para>
        /// Name of the template used for creation of the document.
        /// It is stored in extended properties xml file. This element is optional.
        /// </para>
        /// </summary>
        Template = 0x0010 << 16, // 1048576
        /// <summary>
        /// The built-in names occupy bits 0 to 20, so this equals 0x1FFFFF (2097151). A new
        /// built-in flag would need bit 21, which CustomProperties already takes.
        /// </summary>
        BuiltinProperties = Category | ContentStatus | ContentType | Created | Creator | Description |
            Identifier | Keywords | Language | LastModifiedBy | LastPrinted | Modified | Revision |
            Subject | Title | Version | Application | AppVersion | Company | Manager | Template,
        /// <summary>
        /// This is one block of ten bits, 21 to 30, so it never overlaps a built-in name. Bit 31,
        /// the sign bit, is left unused.
        /// </summary>
        CustomProperties = 0x7FE00000,// 2145386496 
        /// <summary>
        /// 0x1FFFFF | 0x7FFE00000 would overflow; the actual sum is 0x1FFFFF | 0x7FE00000 =
        /// 0x7FFFFFFF, which is int.MaxValue. Every named member therefore lies inside All, and
        /// (All &amp; member) == member holds for each one.
        /// </summary>
        All = BuiltinProperties | CustomProperties
    }
    #endregion
}
