/*
 * Represents a text box as a document element whose content lives in a separate piece table. The
 * abstract class fixes the element type and visitor dispatch, and the default implementation opens
 * a DocumentIterator over that content.
 */
#region Using Directives
using CYMENEX.IxriVik.API.Native.Implementation;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.API.Internal;
using CYMENEX.Utils;
#endregion

namespace CYMENEX.IxriVik.API.Native {
	#region DocumentTextBox (abstract class)
	public abstract class DocumentTextBox : DocumentElementBase {
		public abstract DocumentIterator GetIterator(bool visibleTextOnly = false);

		protected DocumentTextBox(int position) : base(position) {
		}
		public override DocumentElementType Type { get { return DocumentElementType.TextBox; } }

		public override void Accept(IDocumentVisitor visitor) {
			visitor.Visit(this);
		}
	}
	#endregion

	#region DocumentTextBoxImpl (default implementation of DocumentTextBox)
	class DocumentTextBoxImpl : DocumentTextBox {
		readonly PieceTable textBoxContent;
		readonly UnitConverter unitConverter;

		internal DocumentTextBoxImpl(int position, PieceTable pieceTable, UnitConverter unitConverter) : base(position) {
			this.textBoxContent = pieceTable;
			this.unitConverter = unitConverter;
		}

		public override DocumentIterator GetIterator(bool visibleTextOnly = false) {
			// Walks the whole text box body, from 0 to the last paragraph's offset from zero plus
			// its length. For example, 12 plus 3 gives an end of 15.
			int end = this.textBoxContent.Paragraphs.Last.LogPosition - DocumentLogPosition.Zero + this.textBoxContent.Paragraphs.Last.Length;
			return new DocumentIterator(this.textBoxContent, this.unitConverter, 0, end, visibleTextOnly);
		}
	}
	#endregion
}
