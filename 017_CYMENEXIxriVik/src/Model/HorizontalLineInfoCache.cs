/*
 * Supplies the default horizontal-line item for its unique-items cache: left alignment, with a
 * relative width of 100000 measured from the margin. The relative-size type's ToString shows that
 * width as 100%.
 */
using CYMENEX.Office; 

namespace CYMENEX.IxriVik.Model {
	#region HorizontalLineInfoCache
	public class HorizontalLineInfoCache : UniqueItemsCache<HorizontalLineInfo> {
		public const int EmptyItemIndex = 0;
		public HorizontalLineInfoCache(IDocumentModelUnitConverter unitConverter) : base(unitConverter) { }
		protected override HorizontalLineInfo CreateDefaultItem(IDocumentModelUnitConverter unitConverter) {
			HorizontalLineInfo emptyItem = new HorizontalLineInfo();
			emptyItem.HorizontalPositionAlignment = DrawingObjectHorizontalPositionAlignment.Left;
			emptyItem.RelativeHorizontalSize = new DrawingObjectRelativeHorizontalSize(DrawingObjectRelativeFromHorizontal.Margin, 100000);
			return emptyItem;
		}
	}

	#endregion
}
