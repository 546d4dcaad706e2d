/*
 * Supplies the default floating-info item for a unique-items cache: a new
 * DrawingObjectFloatingInfo whose left and right distances both hold one fixed EMU length
 * converted into the document's model units.
 */
using CYMENEX.Office; 

namespace CYMENEX.IxriVik.Model {
	#region DrawingObjectFloatingInfoCache
	public class DrawingObjectFloatingInfoCache : UniqueItemsCache<DrawingObjectFloatingInfo> {
		public const int EmptyItemIndex = 0;
		public DrawingObjectFloatingInfoCache(IDocumentModelUnitConverter unitConverter) : base(unitConverter) { }
		protected override DrawingObjectFloatingInfo CreateDefaultItem(IDocumentModelUnitConverter unitConverter) {
			int edgeLength = unitConverter.EmuToModelUnits(114300);
			DrawingObjectFloatingInfo emptyItem = new DrawingObjectFloatingInfo();
			emptyItem.LeftDistance = edgeLength;
			emptyItem.RightDistance = edgeLength;
			return emptyItem;
		}
	}

	#endregion
}
