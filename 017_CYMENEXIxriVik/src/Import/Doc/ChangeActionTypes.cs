using System;

namespace CYMENEX.IxriVik.Import.Doc {
    #region ChangeActionTypes
    /// <summary>
    /// None is 0 and each target is one bit, up to Frame (0x40). For example, Paragraph | Frame is
    /// 0x42, which marks a sprm that touches both.
    /// </summary>
    [Flags]
    public enum ChangeActionTypes {
        None = 0x0000,

        /// <summary>
        /// The sprm modifies a run's CharacterProperties 
        /// </summary>
        Character = 0x0001,

        /// <summary>
        /// The sprm modifies a paragraph's ParagraphProperties 
        /// </summary>
        Paragraph = 0x0002,

        /// <summary>
        /// The sprm modifies a section's SectionProperties 
        /// </summary>
        Section = 0x0004,

        /// <summary>
        /// The sprm modifies a TableCell's TableCellProperties and TableCellCellProperties 
        /// </summary>
        TableCell = 0x0008,

        /// <summary>
        /// The sprm modifies a TableRow's TableRowProperties
        /// </summary>
        TableRow = 0x0010,

        /// <summary>
        /// The sprm modifies a table's TableProperties 
        /// </summary>
        Table = 0x0020,

        /// <summary>
        /// The sprm modifies a paragraph's frame 
        /// </summary>
        Frame = 0x0040
    }
    #endregion
}
