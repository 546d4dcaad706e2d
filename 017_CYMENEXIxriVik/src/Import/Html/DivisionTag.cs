/*
 * Treats a division as a paragraph tag that gathers nested paragraphs, replaces a justify
 * alignment with the importer's default, applies no borders of its own, and on close may extend a
 * shared between-border.
 */
namespace CYMENEX.IxriVik.Import.Html {

    using CYMENEX.IxriVik.Model;
    using System.Collections.Generic;

    #region DivisionTag
    public class DivisionTag : ParagraphTagBase {
        List<Paragraph> nestedParagraphs;

        public DivisionTag(HtmlImporter importer)
            : base(importer) {
        }

        /// <summary>
        /// The list is built on first read, so a null field in OnClose means no paragraph was ever
        /// added.
        /// </summary>
        public List<Paragraph> NestedParagraphs {
            get {
                if(nestedParagraphs == null)
                    nestedParagraphs = new List<Paragraph>();
                return nestedParagraphs;
            }
        }
        protected override ParagraphAlignment GetActualAlignmentValue() {
            if(Alignment.AlignmentValue == ParagraphAlignment.Justify)
                return Importer.Position.DefaultAlignment.AlignmentValue;
            return base.GetActualAlignmentValue();
        }
        protected internal override ParagraphFormattingOptions ApplyCssProperties() {
            ParagraphFormattingOptions optionsCache = base.ApplyCssProperties();
            return optionsCache;
        }
        protected override void TryApplyParagraphBorders() {
        }
        /// <summary>
        /// Copies the first paragraph's visible between-border to the last paragraph only when
        /// there are two or more paragraphs, the last has no visible one, and every middle
        /// paragraph should join borders with the first. With exactly two paragraphs the loop is
        /// skipped.
        /// </summary>
        protected internal override void OnClose() {
            if(nestedParagraphs == null)
                return;
            int count = nestedParagraphs.Count;
            if(count <= 1)
                return;

            Paragraph firstParagraph = nestedParagraphs[0];
            if(!firstParagraph.BetweenBorder.IsVisible())
                return;
            Paragraph lastParagraph = nestedParagraphs[count - 1];
            if(lastParagraph.BetweenBorder.IsVisible())
                return;
            for(int i = count - 2; i >= 1; i--) {
                if(!Paragraph.ShouldJoinParagraphBorders(firstParagraph, nestedParagraphs[i]))
                    return;
            }
            lastParagraph.BetweenBorder = firstParagraph.BetweenBorder;
        }
    }
    #endregion
}
