/*
 * Text run elements for the document walk: a run stores its position, length, characters and text
 * properties, and paragraph and section ends are modelled as one-character runs. Because the end
 * classes derive from DocumentText, code that tests for a text run also sees them unless it checks
 * Type first.
 */
using System;
using CYMENEX.Office.Internal;
using CYMENEX.IxriVik.API.Native.Implementation;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.API.Native {
	#region DocumentText
	public class DocumentText : DocumentElementBase {
		readonly string text;
		readonly int length;
		readonly ReadOnlyTextProperties textProperties;
		protected internal DocumentText(int position, int length, string text, ReadOnlyTextProperties textProperties) : base(position) {
			this.length = length;
			this.text = text;
			this.textProperties = textProperties;
		}
		public override DocumentElementType Type { get { return DocumentElementType.Text; } }
		public int Length { get { return length; } }
		public string Text { get { return text; } }
		public ReadOnlyTextProperties TextProperties { get { return textProperties; } }
		public override void Accept(IDocumentVisitor visitor) {
			visitor.Visit(this);
		}
	}
	#endregion

	#region DocumentParagraphEnd
	public class DocumentParagraphEnd : DocumentText {
		protected internal DocumentParagraphEnd(int position, NativeReadOnlyTextProperties textProperties)
			: base(position, 1, "\n", textProperties) {
		}
		public override DocumentElementType Type { get { return DocumentElementType.ParagraphEnd; } }
		public override void Accept(IDocumentVisitor visitor) {
			visitor.Visit(this);
		}
	}
	#endregion

	#region DocumentSectionEnd
	public class DocumentSectionEnd : DocumentParagraphEnd {
		protected internal DocumentSectionEnd(int position, NativeReadOnlyTextProperties textProperties) : base(position, textProperties) {
		}
		public override DocumentElementType Type { get { return DocumentElementType.SectionEnd; } }
		/// <summary>
		/// Overridden again so that a section end reaches its own Visit overload instead of the
		/// paragraph-end one.
		/// </summary>
		public override void Accept(IDocumentVisitor visitor) {
			visitor.Visit(this);
		}
	}
	#endregion
}
