/*
 * Keeps one visibility flag per shared item index for a field, built from the field's items, set
 * all visible, or set with exactly one visible item.
 */
namespace CYMENEX.SyvoRia.Model {
	#region PivotFieldItemsVisibilityData
	public class PivotFieldItemsVisibilityData {
		readonly bool[] sharedItemsVisibilityCache;
		public PivotFieldItemsVisibilityData(PivotItemCollection items) {
			// The array is sized by items.Count, so every data item's ItemIndex must be below that
			// count.
			sharedItemsVisibilityCache = new bool[items.Count];
			for (int i = 0; i < items.Count; i++) {
				PivotItem pivotItem = items[i];
				if (pivotItem.IsDataItem)
					sharedItemsVisibilityCache[pivotItem.ItemIndex] = !pivotItem.IsHidden;
				else
					sharedItemsVisibilityCache[i] = true;
			}
		}
		public PivotFieldItemsVisibilityData(int count) {
			sharedItemsVisibilityCache = new bool[count];
			for (int i = 0; i < sharedItemsVisibilityCache.Length; i++)
				sharedItemsVisibilityCache[i] = true;
		}
		public PivotFieldItemsVisibilityData(int count, int visibleSharedItemIndex) {
			sharedItemsVisibilityCache = new bool[count];
			// All other entries keep the default false, so only this index is visible.
			sharedItemsVisibilityCache[visibleSharedItemIndex] = true;
		}
		public bool this[int sharedItemIndex] {
			get { return sharedItemsVisibilityCache[sharedItemIndex]; }
			set { sharedItemsVisibilityCache[sharedItemIndex] = value; }
		}
	}
	#endregion
}
