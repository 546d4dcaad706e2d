/*
 * Caches paragraph formatting info values, with a uniqueness provider that uses a hashtable with
 * reference equality. The default item is a new info with widow/orphan control switched on.
 */
using CYMENEX.Office;
using CYMENEX.Utils;

namespace CYMENEX.IxriVik.Model {
	#region ParagraphFormattingInfoCache
	public class ParagraphFormattingInfoCache : UniqueItemsCache<ParagraphFormattingInfo> {
		#region Fields
		internal const int DefaultItemIndex = 0;
		#endregion
		public ParagraphFormattingInfoCache(DocumentModelUnitConverter unitConverter)
			: base(unitConverter, DXCollectionUniquenessProviderType.HashtableWithReferenceEqualityComparer) {
		}
		protected override ParagraphFormattingInfo CreateDefaultItem(IDocumentModelUnitConverter unitConverter) {
			ParagraphFormattingInfo info = new ParagraphFormattingInfo();
			SetDefaultValues(info);
			return info;
		}
		/// <summary>
		/// This is the only default the cache applies. It is public and static, so other code can
		/// reset an info to the same value.
		/// </summary>
		public static void SetDefaultValues(ParagraphFormattingInfo info) {
			info.WidowOrphanControl = true;
		}
	}
	#endregion
}
