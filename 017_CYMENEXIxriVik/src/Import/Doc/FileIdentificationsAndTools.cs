using System;
using CYMENEX.IxriVik.Export.Rtf;

namespace CYMENEX.IxriVik.Import.Doc {
    #region FieldProperties
    /// <summary>
    /// Eight single bits, from 0x01 to 0x80, so every flag fits in one byte.
    /// </summary>
    [Flags]
    public enum FieldProperties {
        Differ			= 0x0001,
        ZombieEmbed		= 0x0002,
        ResultsDirty	= 0x0004,
        ResultsEdited	= 0x0008,
        Locked			= 0x0010,
        PrivateResult	= 0x0020,
        Nested			= 0x0040,
        HasSeparator	= 0x0080,
    }
    #endregion

    #region FileInformationFlags
    /// <summary>
    /// QuickSaves is 0x00F0, a four-bit field rather than one flag. (value &amp; 0xF0) &gt;&gt; 4
    /// gives a count from 0 to 15. HasFlag(QuickSaves) is true only when all four bits are set.
    /// Every other member is a single bit.
    /// </summary>
    [Flags]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2217")]
    public enum FileInformationFlags {
        /// <summary>
        /// Document is a template.
        /// </summary>
        TemplateDocument		= 0x0001,

        /// <summary>
        /// Document is a Glossary Document.
        /// </summary>
        GlossaryDocument		= 0x0002,

        /// <summary>
        /// Document may be complex.
        /// </summary>
        ComplexFormat			= 0x0004,

        /// <summary>
        /// Document has pictures.
        /// </summary>
        HasPictures				= 0x0008,

        /// <summary>
        /// Bits shifted left by this value (must mask with nQuickMask).
        /// </summary>
        QuickSaves				= 0x00F0,

        /// <summary>
        /// Encrypted file.
        /// </summary>
        Encryped				= 0x0100,

        /// <summary>
        /// 0 = Use main stream for piece table, 1 = Use Table stream.
        /// </summary>
        TableStreamType			= 0x0200,

        /// <summary>
        /// File should recommend readonly.
        /// </summary>
        ReadOnlyRecommended		= 0x0400,

        /// <summary>
        /// If set, Save will result in a writeable Doc.
        /// </summary>
        WritePreservation		= 0x0800,

        /// <summary>
        /// Extended Charset single envisioner/Unicode chars.
        /// </summary>
        ExtendedCharset			= 0x1000,

        /// <summary>
        /// If document goes over INT_MAX (used to be 8mb, now 128mb).
        /// </summary>
        LoadOverride			= 0x2000,

        /// <summary>
        /// Document is a Far East build.
        /// </summary>
        FarEast					= 0x4000,

        /// <summary>
        /// Document was obfuscated.
        /// </summary>
        Obfuscated				= 0x8000,
    }
    #endregion
}
