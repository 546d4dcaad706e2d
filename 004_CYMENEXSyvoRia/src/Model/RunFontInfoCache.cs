/*
 * Cache of RunFontInfo items; its default item comes from RunFontInfo.CreateDefault, and the unit
 * converter is passed to the base class but not used for that default.
 */
using CYMENEX.Office;
using CYMENEX.Office.Model;
namespace CYMENEX.SyvoRia.Model {
	public class RunFontInfoCache : UniqueItemsCache<RunFontInfo> {
		internal const int DefaultItemIndex = 0;
		public RunFontInfoCache(IDocumentModelUnitConverter unitConverter)
			: base(unitConverter) {
		}
		protected override RunFontInfo CreateDefaultItem(IDocumentModelUnitConverter unitConverter) {
			return RunFontInfo.CreateDefault();
		}
	}
}
