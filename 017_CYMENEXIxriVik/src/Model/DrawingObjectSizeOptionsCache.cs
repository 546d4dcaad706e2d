/*
 * Cache of unique DrawingObjectSizeOptions items. Its default entry is a new options object whose
 * mask is UseNone, so no size field is marked as set.
 */
using CYMENEX.Office;
using CYMENEX.Office.Internal;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Model.History;
namespace CYMENEX.IxriVik.Model {
	#region DrawingObjectSizeOptionsCache
	public class DrawingObjectSizeOptionsCache : UniqueItemsCache<DrawingObjectSizeOptions> {
		public DrawingObjectSizeOptionsCache(IDocumentModelUnitConverter unitConverter)
			: base(unitConverter) {
		}
		protected override DrawingObjectSizeOptions CreateDefaultItem(IDocumentModelUnitConverter unitConverter) {
			return new DrawingObjectSizeOptions();
		}
	}
	#endregion
}
