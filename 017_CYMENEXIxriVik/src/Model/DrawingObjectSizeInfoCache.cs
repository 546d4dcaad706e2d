/*
 * Cache of unique DrawingObjectSizeInfo items. Its default entry is a fresh info with zero extents
 * and an unset effect extent.
 */
using CYMENEX.Office;
using CYMENEX.Office.Internal;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Model.History;
namespace CYMENEX.IxriVik.Model {
	#region DrawingObjectSizeInfoCache
	public class DrawingObjectSizeInfoCache : UniqueItemsCache<DrawingObjectSizeInfo> {
		public DrawingObjectSizeInfoCache(IDocumentModelUnitConverter unitConverter)
			: base(unitConverter) {
		}
		protected override DrawingObjectSizeInfo CreateDefaultItem(IDocumentModelUnitConverter unitConverter) {
			return new DrawingObjectSizeInfo();
		}
	}
	#endregion
}
