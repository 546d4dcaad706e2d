/*
 * Holds an optional map from a value to its position for one match vector, comparing values
 * through LookupValuesEqualityComparer with the workbook context. TrySearchValue fails until the
 * map exists, and AddValue builds the map lazily.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using CYMENEX.Utils;
namespace CYMENEX.SyvoRia.Model {
	#region MatchCalculationInfo
	public class MatchCalculationInfo {
		readonly WorkbookDataContext context;
		ConcurrentDictionary<VariantValue, int> cache;
		bool needCache;
		public MatchCalculationInfo(IVariantValueVector values, WorkbookDataContext context) {
			this.context = context;
			this.needCache = false;
		}
		internal ConcurrentDictionary<VariantValue, int> Cache { get { return cache; } }
		#region Properties
		public bool NeedCache { get { return needCache; } internal set { needCache = value; } }
		#endregion
		#region TrySearchValue
		public bool TrySearchValue(VariantValue value, out int index) {
			index = -1;
			if (cache == null) return false;
			return cache.TryGetValue(value, out index);
		}
		#endregion
		/// <summary>
		/// When needCache is still false, the call only sets the flag and records nothing, so an
		/// info that was not flagged beforehand skips the first value it is given.
		/// </summary>
		public void AddValue(VariantValue value, int position) {
			if(!needCache) {
				needCache = true;
			}
			else {
				if(cache == null)
					cache = new ConcurrentDictionary<VariantValue, int>(new LookupValuesEqualityComparer(context));
				// TryAdd keeps the first position stored for an equal value and ignores later
				// duplicates.
				cache.TryAdd(value, position);
			}
		}
	}
	#endregion
}
