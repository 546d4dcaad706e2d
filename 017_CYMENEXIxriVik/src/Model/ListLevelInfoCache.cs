/*
 * Caches list-level info items, supplying the default entry as a fresh ListLevelInfo set up by
 * InitializeAsDefault.
 */
using CYMENEX.Office;
using CYMENEX.Office.Model;

namespace CYMENEX.IxriVik.Model {
	#region ListLevelInfoCache
	public class ListLevelInfoCache : UniqueItemsCache<ListLevelInfo> {
		public ListLevelInfoCache(DocumentModelUnitConverter unitConverter) : base(unitConverter) {
		}
		/// <summary>
		/// Ignores the unit converter argument.
		/// </summary>
		protected override ListLevelInfo CreateDefaultItem(IDocumentModelUnitConverter unitConverter) {
			ListLevelInfo result = new ListLevelInfo();
			result.InitializeAsDefault();
			return result;
		}
	}
	#endregion
}
