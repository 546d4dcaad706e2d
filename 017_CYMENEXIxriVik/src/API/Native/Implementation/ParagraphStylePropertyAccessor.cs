/*
 * Reads and writes the paragraph style of model paragraphs through the native API. Reading looks
 * up the native wrapper for a paragraph's model style in the document's style collection. Writing
 * unwraps the native style, finds its index in the model's style list and stores that index on the
 * paragraph.
 */
using System;
using System.Collections.Generic;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.API.Native.Implementation;

namespace CYMENEX.IxriVik.API.Native.Implementation {
    public class ParagraphStylePropertyAccessor : ParagraphPropertyAccessor<ParagraphStyle> {
        readonly NativeDocument document;

        public ParagraphStylePropertyAccessor(NativeDocument document, List<CYMENEX.IxriVik.Model.Paragraph, ParagraphIndex> paragraphs)
            : base(paragraphs) {
            this.document = document;
        }

        /// <summary>
        /// Two wrappers count as equal when they wrap the same model style object.
        /// </summary>
        protected internal override bool Compare(ParagraphStyle value, ParagraphStyle result) {
            return (((NativeParagraphStyle)value).InnerStyle == ((NativeParagraphStyle)result).InnerStyle);
        }
        protected internal override ParagraphStyle CalculateValueCore(CYMENEX.IxriVik.Model.Paragraph paragraph) {
           NativeParagraphStyleCollection paragraphStyleCollection = (NativeParagraphStyleCollection)document.ParagraphStyles;
            return paragraphStyleCollection.GetStyle(paragraph.ParagraphStyle);
        }
        protected internal override bool SetValueCore(CYMENEX.IxriVik.Model.Paragraph paragraph, ParagraphStyle value) {
            CYMENEX.IxriVik.Model.ParagraphStyle innerParagraphStyle = value != null ? ((NativeParagraphStyle)value).InnerStyle : null;
            int newParagraphStyleIndex = document.DocumentModel.ParagraphStyles.IndexOf(innerParagraphStyle);
            // An explicit no-numbering-list marker is reset to the not-set index and its use flag
            // cleared, even when the style index does not change.
            if (paragraph.GetOwnNumberingListIndex() == NumberingListIndex.NoNumberingList) {
                paragraph.ResetNumberingListIndex(NumberingListIndex.ListIndexNotSetted);
                paragraph.ParagraphProperties.ResetUse(ParagraphFormattingOptions.Mask.UseNumberingListIndex);
            }
            // Returning false reports that the paragraph was left unmodified.
            if (newParagraphStyleIndex == paragraph.ParagraphStyleIndex)
                return false; // no change - do not apply
            paragraph.ParagraphStyleIndex = newParagraphStyleIndex;
            return true;
        }
    }
}
