/*
 * Sets a paragraph's right-to-left flag to one fixed value and reports the paragraph's current
 * flag.
 */
namespace CYMENEX.IxriVik.Model {
    public class ParagraphRightToLeftModifier : ParagraphPropertyModifier<bool> {
        public ParagraphRightToLeftModifier(bool rtl)
            : base(rtl) {
        }
        public override void ModifyParagraph(Paragraph paragraph, ParagraphIndex paragraphIndex) {
            paragraph.RightToLeft = NewValue;
            // InvalidateBidiLevels is called after the flag is written, so it runs with the new
            // direction already in place.
            paragraph.InvalidateBidiLevels();
        }
        public override bool GetParagraphPropertyValue(Paragraph paragraph) {
            return paragraph.RightToLeft;
        }
    }
}
