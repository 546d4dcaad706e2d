/*
 * Gives the unique-items cache for floating options its default item: a fresh
 * DrawingObjectFloatingOptions whose mask is UseNone, so every use flag reads false.
 */
using CYMENEX.Office;

namespace CYMENEX.IxriVik.Model {
	#region DrawingObjectFloatingOptionsCache
	public class DrawingObjectFloatingOptionsCache : UniqueItemsCache<DrawingObjectFloatingOptions> {
		public DrawingObjectFloatingOptionsCache(IDocumentModelUnitConverter unitConverter) : base(unitConverter) { }
		protected override DrawingObjectFloatingOptions CreateDefaultItem(IDocumentModelUnitConverter unitConverter) {
			return new DrawingObjectFloatingOptions();
		}
	}

	#endregion
}
