/*
 * Caches unique DataTableInfo items for the model, with a new default DataTableInfo as the default
 * item and the unit converter passed to the base cache.
 */
using CYMENEX.Office;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.Model {
	#region DataTableInfoCache
	public class DataTableInfoCache : UniqueItemsCache<DataTableInfo> {
		public DataTableInfoCache(IDocumentModelUnitConverter converter)
			: base(converter) {
		}
		#region Overrides
		protected override DataTableInfo CreateDefaultItem(IDocumentModelUnitConverter unitConverter) {
			return new DataTableInfo();
		}
		#endregion
	}
	#endregion
}
