/*
 * Holds the distinct table property option masks, so equal masks can share one entry.
 * Initialization seeds the cache with the unmasked default item from CreateDefaultItem and then a
 * root item whose mask uses all options.
 */
namespace CYMENEX.IxriVik.Model {
	public class TablePropertiesOptionsCache : CYMENEX.Office.UniqueItemsCache<TablePropertiesOptions> {
		internal const int EmptyTableFormattingOptionsItem = 0;
		internal const int RootTableFormattingOptionsItem = 1;
		public TablePropertiesOptionsCache(CYMENEX.Office.DocumentModelUnitConverter unitConverter) : base((CYMENEX.Office.IDocumentModelUnitConverter)unitConverter) {
		}
		/// <summary>
		/// Base initialization runs first, so the root item is appended after the default item; the
		/// order these two index constants describe depends on it.
		/// </summary>
		protected override void InitItems(CYMENEX.Office.IDocumentModelUnitConverter unitConverter) {
			base.InitItems(unitConverter);
			AddRootStyleOptions();
		}
		protected override TablePropertiesOptions CreateDefaultItem(CYMENEX.Office.IDocumentModelUnitConverter unitConverter) {
			return new TablePropertiesOptions();
		}
		void AddRootStyleOptions() {
			AppendItem(new TablePropertiesOptions(TablePropertiesOptions.Mask.UseAll));
		}
	}
}
