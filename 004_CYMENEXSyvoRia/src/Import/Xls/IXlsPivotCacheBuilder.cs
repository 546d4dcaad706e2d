/*
 * Gathers a pivot cache while binary records are read: it exposes the cache type, calculated items
 * and fields, field info keyed by string, empty field indexes and shared item counts, takes record
 * values one at a time through AddRecord, resets its counters on request, and then runs Execute
 * against the content builder.
 */
#region Using Directives

using System.Collections.Generic;
using CYMENEX.Office;

using CYMENEX.SyvoRia.Model;
using CYMENEX.Office.Formulas;

#endregion

namespace CYMENEX.SyvoRia.Import.Xls {
	#region IXlsPivotCacheBuilder
	public interface IXlsPivotCacheBuilder {
		PivotCacheType CacheType { get; }
		List<XlsPivotCacheCalculatedItem> CalculatedItems { get; }
		List<XlsPivotCacheCalculatedField> CalculatedFields { get; }
		Dictionary<string, XlsPivotCacheFieldInfo> CacheFieldsInfo { get; }
		List<int> EmptyCacheFieldIndexes { get; }
		List<int> SharedItemsCount { get; }
		int FilterCountItem { get; set; }
		bool IsEmpty { get; }
		bool IsOLAP { get; }
		void ResetRecordsCount(int groupRecordsCount, int sharedRecordsCount);
		void ResetGroupingDataCount();
		void AddRecord(XlsContentBuilder contentBuilder, IPivotCacheRecordValue value);
		void Execute(XlsContentBuilder contentBuilder);
	}
	#endregion
}
