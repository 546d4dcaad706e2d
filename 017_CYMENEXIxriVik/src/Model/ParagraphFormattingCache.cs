/*
 * Caches paragraph formatting entries for one document. The constructor seeds two entries in the
 * order of the constant values: first the empty formatting, then the root formatting. Both entries
 * pass the empty index as their first index argument, and the second entry passes the root index.
 * CreateDefaultItem returns null, so this class supplies no default item to the base cache.
 */
using CYMENEX.Office;
using CYMENEX.Utils;

namespace CYMENEX.IxriVik.Model {
	#region ParagraphFormattingCache
	public class ParagraphFormattingCache : UniqueItemsCache<ParagraphFormattingBase> {
		#region Fields
		public const int RootParagraphFormattingIndex = 1;
		public const int EmptyParagraphFormattingIndex = 0;
		readonly DocumentModel documentModel;
		#endregion
		public ParagraphFormattingCache(DocumentModel documentModel)
			: base(documentModel.UnitConverter) {
			Guard.ArgumentNotNull(documentModel, "documentModel");
			this.documentModel = documentModel;
			AppendItem(new ParagraphFormattingBase(DocumentModel.MainPieceTable, DocumentModel, EmptyParagraphFormattingIndex, EmptyParagraphFormattingIndex));
			AppendItem(new ParagraphFormattingBase(DocumentModel.MainPieceTable, DocumentModel, EmptyParagraphFormattingIndex, RootParagraphFormattingIndex));
		}
		#region DocumentModel
		public DocumentModel DocumentModel { get { return documentModel; } }
		#endregion
		protected override ParagraphFormattingBase CreateDefaultItem(IDocumentModelUnitConverter unitConverter) {
			return null;
		}
	}
	#endregion
}
