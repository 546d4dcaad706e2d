/*
 * Base for paste commands whose clipboard data is a single string. GetContent supplies the string,
 * and CreateDocumentModelFromContentString turns it into a new intermediate document model that
 * subclasses fill through PopulateDocumentModelFromContentStringCore. The new model copies import
 * services, field options, document capabilities and the unstyled RTF paste mode from the target
 * document, so parsing follows the target's settings. PasteContent converts the string this way
 * and then passes the model to the model-based paste overload.
 */
using CYMENEX.IxriVik.Core;
using CYMENEX.IxriVik.DocumentModel;
using CYMENEX.IxriVik.API.Native;

namespace CYMENEX.IxriVik.Model {
	#region ClipboardStringContent
	public class ClipboardStringContent {
		public ClipboardStringContent(string content) {
			StringContent = content;
		}
		public string StringContent { get; set; }
	}
	#endregion
	#region PieceTablePasteTextContentConvertedToDocumentModelCommandBase
	public abstract class PieceTablePasteTextContentConvertedToDocumentModelCommandBase : PieceTablePasteContentConvertedToDocumentModelCommandBase {
		protected PieceTablePasteTextContentConvertedToDocumentModelCommandBase(PieceTable pieceTable, InsertOptions insertOptions) : base(pieceTable, insertOptions) {
		}
		protected PieceTablePasteTextContentConvertedToDocumentModelCommandBase(PieceTable pieceTable) : base(pieceTable) {
		}
		protected internal virtual void PasteContent(ClipboardStringContent content, DocumentLogPosition pos, string sizeCollection) {
			DocumentModel documentModel = CreateDocumentModelFromContentString(content, sizeCollection);
			PasteContent(documentModel, pos, sizeCollection);
		}
		protected internal override DocumentModel CreateSourceDocumentModel(string sizeCollection) {
			ClipboardStringContent content = this.GetContent();
			return CreateDocumentModelFromContentString(content, sizeCollection);
		}
		protected internal abstract ClipboardStringContent GetContent();
		protected internal virtual DocumentModel CreateDocumentModelFromContentString(ClipboardStringContent content, string sizeCollection) {
			// Null content or an empty string returns null before any model is created.
			if(content == null || string.IsNullOrEmpty(content.StringContent))
				return null;
			DocumentModel documentModel = PieceTable.DocumentModel.CreateNew();
			documentModel.InheritServicesForImport(PieceTable.DocumentModel);
			documentModel.FieldOptions.CopyFrom(PieceTable.DocumentModel.FieldOptions);
			documentModel.DocumentCapabilities.CopyFrom(PieceTable.DocumentModel.DocumentCapabilities);
			documentModel.CopyPasteOptions.PasteUnstyledRtfMode = PieceTable.DocumentModel.CopyPasteOptions.PasteUnstyledRtfMode;
			documentModel.IntermediateModel = true;
			// When pasting into a piece table other than the main one, headers, footers and
			// sections are disabled in the source model before it is filled.
			if(!PieceTable.IsMain) {
				documentModel.DocumentCapabilities.HeadersFooters = DocumentCapability.Disabled;
				documentModel.DocumentCapabilities.Sections = DocumentCapability.Disabled;
			}
			// Population runs only after every option is copied, so the subclass builds content
			// under the final capability settings.
			PopulateDocumentModelFromContentStringCore(documentModel, content, sizeCollection);
			return documentModel;
		}
		protected internal abstract void PopulateDocumentModelFromContentStringCore(DocumentModel documentModel, ClipboardStringContent content, string sizeCollection);
	}
	#endregion
}
