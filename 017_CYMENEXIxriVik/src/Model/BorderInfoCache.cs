/*
 * Keeps a cache of unique BorderInfo values, tuned for performance, whose default entry gets color
 * index 2, style Nil and width 0 from SetDefaultValues.
 */
using CYMENEX.Office;
using CYMENEX.Office.Internal;
using CYMENEX.Office.Utils;
using CYMENEX.Utils;
namespace CYMENEX.IxriVik.Model {
	#region BorderInfoCache
	public class BorderInfoCache : UniqueItemsCache<BorderInfo> {
		#region Fields
		internal const int DefaultItemIndex = 0;
		#endregion
		public BorderInfoCache(DocumentModelUnitConverter unitConverter)
			: base(unitConverter, DXCollectionUniquenessProviderType.MaximizePerformance) {
		}
		protected override BorderInfo CreateDefaultItem(IDocumentModelUnitConverter unitConverter) {
			BorderInfo result = new BorderInfo();
			SetDefaultValues(result);
			return result;
		}
		/// <summary>
		/// Public and static, so any BorderInfo can be reset to the same values the cache's default
		/// item gets.
		/// </summary>
		public static void SetDefaultValues(BorderInfo info) {
			info.ColorIndex = 2;
			info.Style = BorderLineStyle.Nil;
			info.Width = 0;
		}
	}
	#endregion
}
