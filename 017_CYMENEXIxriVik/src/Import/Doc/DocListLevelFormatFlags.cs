/*
 * Flag bits for Doc list level formats. The lowest named bit is 0x0004, so the bits 0x0001 and
 * 0x0002 print as numbers.
 */
using System;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Export.Rtf;

namespace CYMENEX.IxriVik.Import.Doc {
    #region DocListLevelFormatFlags
    [Flags]
    public enum DocListLevelFormatFlags {
        ConvertPreviousLevelNumberingToDecimal = 0x0004,
        NoRestart = 0x0008,
        RemoveIndent = 0x0010,
        Converted = 0x0020,
        Legacy = 0x0040,
        Tentative = 0x0080
    }
    #endregion
}
