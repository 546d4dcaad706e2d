/*
 * Adds NewValue to a paragraph's left indent rather than assigning it, then keeps the result in
 * bounds. A negative total leaves the paragraph unchanged. A hanging first line raises the indent
 * to at least the hang. maxValue caps the indent and, for an indented first line, the indent plus
 * first-line indent.
 */
using System;
namespace CYMENEX.IxriVik.Model {
    public class AssignParagraphLeftIndentModifier : ParagraphPropertyModifier<int> {
        readonly int maxValue;
        public AssignParagraphLeftIndentModifier(int leftIndent, int maxValue)
            : base(leftIndent) {
            this.maxValue = maxValue;
        }
        public override void ModifyParagraph(Paragraph paragraph, ParagraphIndex paragraphIndex) {
            int newLeftIndent = paragraph.LeftIndent + NewValue;
            if (newLeftIndent < 0)
                return;
            if (paragraph.FirstLineIndentType == ParagraphFirstLineIndent.Hanging) {
                int firstLineIndentValue = newLeftIndent - paragraph.FirstLineIndent;
                // Example: left 100 shifted by -60 gives 40; with a hang of 70, 40 - 70 = -30, so
                // 30 is added back and the indent becomes 70.
                if (firstLineIndentValue < 0)
                    newLeftIndent -= firstLineIndentValue;
            }
            paragraph.LeftIndent = Math.Min(maxValue, newLeftIndent);
            if (paragraph.FirstLineIndentType == ParagraphFirstLineIndent.Indented) {
                int newValue = maxValue - (paragraph.LeftIndent + paragraph.FirstLineIndent);
                if (newValue < 0)
                    paragraph.FirstLineIndent += newValue;
            }
        }
        public override int GetParagraphPropertyValue(Paragraph paragraph) {
            return paragraph.LeftIndent;
        }
    }
}
