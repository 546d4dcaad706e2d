/*
 * Enumerable, indexable and settable list of pivot cache records with Count, Clear, and an Add
 * that returns an int.
 */
using System.Collections.Generic;
namespace CYMENEX.SyvoRia.Model {
	#region IPivotCacheRecordCollection
	public interface IPivotCacheRecordCollection : IEnumerable<IPivotCacheRecord> {
		IPivotCacheRecord this[int i] { get; set; }
		int Count { get; }
		int Add(IPivotCacheRecord record);
		void Clear();
	}
	#endregion
}
