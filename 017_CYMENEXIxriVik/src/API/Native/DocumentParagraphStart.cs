/*
 * Marks where a paragraph starts and carries that paragraph's formatting as read-only properties,
 * so a visitor walking the elements receives the paragraph settings at the start marker.
 */
using System;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Localization;

namespace CYMENEX.IxriVik.API.Native {
    public class DocumentParagraphStart : DocumentElementBase {
        readonly ReadOnlyParagraphProperties paragraphProperties;

        protected internal DocumentParagraphStart(int position, ReadOnlyParagraphProperties paragraphProperties)
            : base(position) {
            // Stored with no null check, unlike the form-field property sets.
            this.paragraphProperties = paragraphProperties;
        }

        public override DocumentElementType Type { get { return DocumentElementType.ParagraphStart; } }

        public ReadOnlyParagraphProperties ParagraphProperties { get { return paragraphProperties; } }

        public override void Accept(IDocumentVisitor visitor) {
            visitor.Visit(this);
        }
    }

}
