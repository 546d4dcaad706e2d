/*
 * Moves list paragraphs in a range one level deeper while keeping each in its own numbering list.
 * ModifyParagraphsCore walks paragraph indices from start to end inclusive. For each paragraph
 * that is in a list and not at the deepest level, it removes the numbering, then re-adds it
 * through IncrementNumerationFromParagraph at the next level. ChangeSelection does nothing, so the
 * selection is left where it was.
 */
namespace CYMENEX.IxriVik.Commands {
    using System.ComponentModel;
    using CYMENEX.IxriVik.Localization;
    using CYMENEX.IxriVik.Model;

    public class IncrementNumerationFromParagraphCommand : NumberingListCommandBase {
        public IncrementNumerationFromParagraphCommand(IRichEditControl control)
            : base(control) {
        }
        #region Properties
        [Description("Gets the ID of the IncrementNumerationFromParagraphCommand.")]
        public override RichEditCommandId Id { get { return RichEditCommandId.IncrementNumerationFromParagraph; } }
        [Description("Gets a string resource identifier of a menu caption corresponding to IncrementNumerationFromParagraphCommand.")]
        public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_IncrementNumerationFromParagraph; } }
        [Description("Gets a string resource identifier of a command description.")]
        public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_IncrementNumerationFromParagraphDescription; } }
        #endregion

        protected internal override void ModifyParagraphsCore(ParagraphIndex startParagraphIndex, ParagraphIndex endParagraphIndex) {
            for (ParagraphIndex i = startParagraphIndex; i <= endParagraphIndex; i++) {
                Paragraph paragraph = ActivePieceTable.Paragraphs[i];
                int listLevelIndex = paragraph.GetListLevelIndex();
                // Level index 8 is treated as the deepest, so a paragraph already there is
                // skipped, while one at level 3 moves to 4.
                const int maxLevelIndex = 8;
                if (paragraph.IsInList() && listLevelIndex < maxLevelIndex) {
                    // The list index is captured before removal so the paragraph can be put back
                    // into the same list afterwards.
                    NumberingListIndex index = paragraph.GetNumberingListIndex();
                    ActivePieceTable.RemoveNumberingFromParagraph(paragraph);
                    IncrementNumerationFromParagraph(paragraph, listLevelIndex, index);
                }
            }
        }
        protected internal virtual void IncrementNumerationFromParagraph(Paragraph paragraph, int listLevelIndex, NumberingListIndex numberingListIndex) {
            listLevelIndex++;
            // Resets the UseListLevelIndex flag on the paragraph's properties before the numbering
            // is re-added at the raised level.
            paragraph.ParagraphProperties.ResetUse(ParagraphFormattingOptions.Mask.UseListLevelIndex);
            ActivePieceTable.AddNumberingListToParagraph(paragraph, numberingListIndex, listLevelIndex);
        }
        protected internal override void ChangeSelection(Selection selection) {
            return;
        }
    }
}
