/*
 * Keeps unique page border settings so equal items can be shared; its default item is a new
 * PageBordersInfo passed through SetDefaultValues.
 */
using CYMENEX.Office;

namespace CYMENEX.IxriVik.Model {
	#region PageBordersInfoCache
	public class PageBordersInfoCache : UniqueItemsCache<PageBordersInfo> {
		public PageBordersInfoCache(DocumentModelUnitConverter unitConverter)
			: base(unitConverter) {
		}
		protected override PageBordersInfo CreateDefaultItem(IDocumentModelUnitConverter unitConverter) {
			PageBordersInfo result = new PageBordersInfo();
			SetDefaultValues(result);
			return result;
		}
		public static void SetDefaultValues(PageBordersInfo info) {
		}
	}
	#endregion
}
