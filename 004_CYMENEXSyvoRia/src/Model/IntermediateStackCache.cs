/*
 * Keeps one stack snapshot per cell key in a concurrent dictionary. A put replaces any earlier
 * snapshot for that key, and a get removes the snapshot it returns, so each stored snapshot can be
 * taken only once.
 */
using System.Collections.Concurrent;
namespace CYMENEX.SyvoRia.Model {
	#region IntermediateStackCache
	public class IntermediateStackCache {
		readonly ConcurrentDictionary<CellKey, CachedStackSnapshot> cachedStacks;
		public IntermediateStackCache() {
			this.cachedStacks = new ConcurrentDictionary<CellKey, CachedStackSnapshot>();
		}
		#region Properties
		public bool IsEmpty { get { return cachedStacks.IsEmpty; } }
		#endregion
		public CachedStackSnapshot GetIntermediateStackSnapshot(CellKey key) {
			CachedStackSnapshot stackSnapshot;
			// When the key is absent, TryRemove leaves the default struct, whose IsEmpty is true;
			// callers check IsEmpty rather than null.
			cachedStacks.TryRemove(key, out stackSnapshot);
			return stackSnapshot;
		}
		public void PutIntermediateStackSnapshot(CachedStackSnapshot cachedStack, CellKey key) {
			cachedStacks.AddOrUpdate(key, cachedStack, (cellKey, oldValue) => cachedStack);
		}
		public void Clear() {
			cachedStacks.Clear();
		}
	}
	#endregion
}
