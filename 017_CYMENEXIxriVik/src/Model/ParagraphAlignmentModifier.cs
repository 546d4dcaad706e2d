/*
 * Sets paragraph alignment from one of two values chosen per paragraph. Right-to-left paragraphs
 * get rtlAlignment and all others get the constructor's alignment, so one call can give each
 * direction its own alignment.
 */
namespace CYMENEX.IxriVik.Model {
    public class ParagraphAlignmentModifier : ParagraphPropertyModifier<ParagraphAlignment> {
        readonly ParagraphAlignment rtlAlignment;
        public ParagraphAlignmentModifier(ParagraphAlignment alignment, ParagraphAlignment rtlAlignment)
            : base(alignment) {
            this.rtlAlignment = rtlAlignment;
        }
        public override void ModifyParagraph(Paragraph paragraph, ParagraphIndex paragraphIndex) {
            paragraph.Alignment = paragraph.RightToLeft ? rtlAlignment : NewValue;
        }
        public override ParagraphAlignment GetParagraphPropertyValue(Paragraph paragraph) {
            return paragraph.Alignment;
        }
    }
}
