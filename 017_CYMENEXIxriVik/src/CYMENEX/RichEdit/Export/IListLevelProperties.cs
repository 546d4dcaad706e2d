/*
 * Declares the numbering settings of one list level: start value, number format, alignment,
 * separator, display format string and restart rules, plus legacy spacing and indent.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.NumberConverters;

namespace CYMENEX.RichEdit.Export {
    public interface IListLevelProperties {
        int TemplateCode { get; set; }
        int Start { get; set; }
        NumberingFormat Format { get; set; }
        ListNumberAlignment Alignment { get; set; }
        bool ConvertPreviousLevelNumberingToDecimal { get; set; }
        /// <summary>
        /// Separator is a single char rather than a string.
        /// </summary>
        char Separator { get; set; }
        bool SuppressRestart { get; set; }
        string DisplayFormatString { get; set; }
        int RelativeRestartLevel { get; set; }
        bool Legacy { get; set; }
        int LegacySpace { get; set; }
        int LegacyIndent { get; set; }
    }
}
