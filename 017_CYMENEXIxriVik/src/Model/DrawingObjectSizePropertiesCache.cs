/*
 * Cache of size-properties items for one document model. The constructor appends an item built on
 * the main piece table with info index 0 and options index 0, and EmptyItemIndex names index 0.
 */
using CYMENEX.Office;
using CYMENEX.Office.Utils;
using CYMENEX.Utils;
namespace CYMENEX.IxriVik.Model {
	#region DrawingObjectSizePropertiesCache
	public class DrawingObjectSizePropertiesCache : UniqueItemsCache<DrawingObjectSizeProperties> {
		public const int EmptyItemIndex = 0;
		readonly DocumentModel documentModel;
		public DrawingObjectSizePropertiesCache(DocumentModel documentModel)
			: base(documentModel.UnitConverter) {
			Guard.ArgumentNotNull(documentModel, "documentModel");
			this.documentModel = documentModel;
#pragma warning disable 612, 618
			AppendItem(new DrawingObjectSizeProperties(this.DocumentModel.MainPieceTable, 0, 0));
#pragma warning restore 612, 618
		}
		public DocumentModel DocumentModel { get { return documentModel; } }
		protected override DrawingObjectSizeProperties CreateDefaultItem(IDocumentModelUnitConverter unitConverter) {
#pragma warning disable 612, 618
			// Returns null, because the constructor appends the starting item itself.
			return null;
#pragma warning restore 612, 618
		}
	}
	#endregion
}
