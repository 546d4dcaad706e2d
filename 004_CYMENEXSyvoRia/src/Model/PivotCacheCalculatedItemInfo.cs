/*
 * Pairs one calculated cache item with two mutable flags, Moved and HasCycleReference, which the
 * calculation-order pass sets and then reads.
 */
namespace CYMENEX.SyvoRia.Model {
	#region PivotCacheCalculatedItemInfo
	public class PivotCacheCalculatedItemInfo {
		readonly PivotCacheCalculatedItem item;
		public PivotCacheCalculatedItemInfo(PivotCacheCalculatedItem item) {
			this.item = item;
		}
		public PivotCacheCalculatedItem Item { get { return item; } }
		public bool Moved { get; set; }
		public bool HasCycleReference { get; set; }
	}
	#endregion
}
