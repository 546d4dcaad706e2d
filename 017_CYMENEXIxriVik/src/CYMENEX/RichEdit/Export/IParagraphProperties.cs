/*
 * Declares resettable paragraph formatting for export. It covers alignment, indents, spacing, line
 * spacing, first-line indent, hyphenation and line-number suppression, pagination flags, outline
 * level, five borders, direction, div id and a ParagraphFormattingOptions mask.
 */
using CYMENEX.IxriVik.Model;
namespace CYMENEX.RichEdit.Export {
    public interface IParagraphProperties : IResettable {
        /// <summary>
        /// Shading is referenced by an integer index, the same form IShadingRepository returns from
        /// GetShadingIndex.
        /// </summary>
        int ShadingInfoIndex { get; set; }

        ParagraphAlignment Alignment { get; set; }
        int LeftIndent { get; set; }
        int RightIndent { get; set; }
        int SpacingBefore { get; set; }
        int SpacingAfter { get; set; }
        ParagraphLineSpacing LineSpacingType { get; set; }
        float LineSpacing { get; set; }
        ParagraphFirstLineIndent FirstLineIndentType { get; set; }
        int FirstLineIndent { get; set; }
        bool SuppressHyphenation { get; set; }
        bool SuppressLineNumbers { get; set; }
        bool ContextualSpacing { get; set; }
        bool PageBreakBefore { get; set; }
        bool BeforeAutoSpacing { get; set; }
        bool AfterAutoSpacing { get; set; }
        bool KeepWithNext { get; set; }
        bool KeepLinesTogether { get; set; }
        bool WidowOrphanControl { get; set; }
        int OutlineLevel { get; set; }
        /// <summary>
        /// The borders use the model namespace's IBorderInfo and not the export IBorderInfo
        /// declared alongside, which is why the name is fully qualified.
        /// </summary>
        CYMENEX.IxriVik.Model.IBorderInfo LeftBorder { get; set; }
        CYMENEX.IxriVik.Model.IBorderInfo RightBorder { get; set; }
        CYMENEX.IxriVik.Model.IBorderInfo TopBorder { get; set; }
        CYMENEX.IxriVik.Model.IBorderInfo BottomBorder { get; set; }
        CYMENEX.IxriVik.Model.IBorderInfo BetweenBorder { get; set; }
        bool RightToLeft { get; set; }
        int DivId { get; set; }

        ParagraphFormattingOptions.Mask Mask { get; set; }
    }
}
