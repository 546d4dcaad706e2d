/*
 * Default values and limits for paragraph forms. Indents and tab stop positions range over plus or
 * minus 31680, and line spacing ranges from 20 to 31680.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Export.Rtf;

namespace CYMENEX.IxriVik.Forms {
    #region ParagraphFormDefaults
    public static class ParagraphFormDefaults {
        /// <summary>
        /// The 720 first line indent default lies well inside the indent range.
        /// </summary>
        public const int DefaultFirstLineIndent = 720;
        public const int MaxIndentByDefault = 31680;
        public const int MinIndentByDefault = -31680;
        /// <summary>
        /// Spacing has only a maximum here; no minimum spacing constant is defined.
        /// </summary>
        public const int MaxSpacingByDefault = 31680;
        public const int MaxLineSpacingByDefault = 31680;
        public const int MinLineSpacingByDefault = 20;
        public const int MinTabStopPositionByDefault = -31680;
        public const int MaxTabStopPositionByDefault = 31680;
        public const int MinDefaultTabStopPosition = 20;
    }
    #endregion
}
