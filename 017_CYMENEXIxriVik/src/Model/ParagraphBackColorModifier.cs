/*
 * Assigns one fixed background color to each paragraph it is applied to. When asked for a value,
 * it reports the paragraph's current background color.
 */
using System.Drawing;
namespace CYMENEX.IxriVik.Model {
    public class ParagraphBackColorModifier : ParagraphPropertyModifier<Color> {
        public ParagraphBackColorModifier(Color value)
            : base(value) {
        }
        public override void ModifyParagraph(Paragraph paragraph, ParagraphIndex paragraphIndex) {
            paragraph.BackColor = NewValue;
        }
        public override Color GetParagraphPropertyValue(Paragraph paragraph) {
            return paragraph.BackColor;
        }
    }
}
