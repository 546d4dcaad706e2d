/*
 * Paste command for the editor's own clipboard format. It reports data as available when the paste
 * source holds the format named by LazyDataObject.FormatUniqueName, and it takes its source model
 * directly from GetDocumentModel.
 */
using CYMENEX.IxriVik.DocumentModel;
using CYMENEX.IxriVik.DocumentModel.History;
using CYMENEX.IxriVik.API.Native;

namespace CYMENEX.IxriVik.Model {
	#region PieceTablePasteRichEditContentCommand
	public partial class PieceTablePasteRichEditContentCommand : PieceTablePasteContentConvertedToDocumentModelCommandBase {
		public PieceTablePasteRichEditContentCommand(PieceTable pieceTable) : base(pieceTable) {
		}
		public override DocumentFormat Format { get { return DocumentFormat.Undefined; } }
	protected internal override DocumentModel CreateSourceDocumentModel(string sizeCollection) {
			return GetDocumentModel();
		}
		protected internal override bool IsDataAvailable() {
			return PasteSource.ContainsData(LazyDataObject.FormatUniqueName);
		}
	}
	#endregion
}
