/*
 * Holds the differential formats of a workbook in a cache that starts with a default entry, and
 * can be rebuilt as a copy of another cache's entries.
 */
namespace CYMENEX.SyvoRia.Model {
	using CYMENEX.Office;
	using CYMENEX.SyvoRia.Model.Numbering;

	#region DifferentialFormatCache
	public class DifferentialFormatCache : UniqueItemsCache<DifferentialFormat> {
		public const int DefaultItemIndex = 0;
		public DifferentialFormatCache(IDocumentModelUnitConverter unitConverter, DocumentModel workbook)
			: base(unitConverter, workbook) {
			this.UniquenessProviderType = Utils.DXCollectionUniquenessProviderType.Strict;
		}
		protected override DifferentialFormat CreateDefaultItem(IDocumentModelUnitConverter unitConverter) {
			return new DifferentialFormat((DocumentModel)workbook);
		}
		protected override void InitItems(IDocumentModelUnitConverter unitConverter) {
			DifferentialFormat defaultItem = CreateDefaultItem(unitConverter);
			if (defaultItem != null)
				AppendItem(defaultItem);
		}
		public void CopyFrom(DifferentialFormatCache source) {
			Items.Clear();
			if (ItemDictionary != null) ItemDictionary.Clear();
			int index = 0;
			foreach (DifferentialFormat item in source.Items) {
				// Each clone is made against this cache's workbook, not the source's, so copied
				// entries belong here.
				DifferentialFormat clonedItem = item.CreateEmptyClone(workbook);
				clonedItem.CopySimple(item);
				Items.Add(clonedItem);
				// Only Strict mode keeps the lookup; index matches each clone's position in Items,
				// keeping both in step.
				if(UniquenessProviderType == Utils.DXCollectionUniquenessProviderType.Strict)
					ItemDictionary.Add(clonedItem, index);
				index++;
			}
		}
		}
	#endregion
}
