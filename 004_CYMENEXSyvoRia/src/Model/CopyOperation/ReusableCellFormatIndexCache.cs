/*
 * Returns the same CellFormatIndexCache while the key built from both document caches and the
 * masked paste flags is unchanged. Otherwise it replaces the cache with a new empty one and stores
 * that key and flags.
 */
using CYMENEX.Office.Utils;

namespace CYMENEX.SyvoRia.Model.CopyOperation {
	public class ReusableCellFormatIndexCache {
		CellFormatIndexCache? cache = null;
		int keyWhenCacheIsValid = int.MinValue;
		int lastFlags = 0;
		public CellFormatIndexCache Get(DocumentCache targetCache, DocumentCache sourceCache, ModelPasteSpecialFlags flags) {
			// Only flag bits kept by this mask affect reuse, so changes in other bits keep the
			// cache.
			int flagsValue = (int)flags & 1966092;
			int key = CalculateEqualityKey(targetCache, sourceCache);
			if (key == keyWhenCacheIsValid && flagsValue == lastFlags)
				return cache;
			cache = new CellFormatIndexCache();
			keyWhenCacheIsValid = key;
			lastFlags = flagsValue;
			return cache;
		}
		/// <summary>
		/// The key mixes each cache's format count with its hash code, so adding a format to either
		/// cache produces a new key.
		/// </summary>
		int CalculateEqualityKey(DocumentCache targetCache, DocumentCache sourceCache) {
			int left1 = targetCache.CellFormatCache.Count;
			int left2 = targetCache.GetHashCode();
			int right1 = sourceCache.CellFormatCache.Count;
			int right2 = sourceCache.GetHashCode();
			int key = HashCodeCalculator.CalcHashCode32(left1, left2, right1, right2);
			return key;
		}
	}
}
