/*
 * Declares resettable character formatting for export, covering font, size, style flags, underline
 * and strikeout, colors, script, language and direction, plus a CharacterFormattingOptions mask.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.Office;


namespace CYMENEX.RichEdit.Export {
    public interface ICharacterProperties : IResettable {
        /// <summary>
        /// Shading and colors are held as integer indexes, the same int form that
        /// IShadingRepository hands out and resolves.
        /// </summary>
        int ShadingInfoIndex { get; set; }

        string FontName { get; set; }
        int DoubleFontSize { get; set; }
        bool FontBold { get; set; }
        bool FontItalic { get; set; }
        StrikeoutType FontStrikeoutType { get; set; }
        UnderlineType FontUnderlineType { get; set; }
        bool AllCaps { get; set; }
        bool UnderlineWordsOnly { get; set; }
        int ForeColorIndex { get; set; }
        int UnderlineColorIndex { get; set; }

        CharacterFormattingScript Script { get; set; }
        bool Hidden { get; set; }
        LangInfo LangInfo { get; set; }
        bool NoProof { get; set; }
        int HighlightColorIndex { get; set; }
        bool RightToLeft { get; set; }
        CharacterFormattingOptions.Mask Mask { get; set; }
    }
}
