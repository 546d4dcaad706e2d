/*
 * Disposable refresh response that yields records, fields and data buckets, and says whether
 * several threads may read it. Each response field exposes only a name.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Office.Utils;
using System.Collections;
namespace CYMENEX.SyvoRia.Model {
	public interface IPivotCacheRefreshResponse : IDisposable {
		IEnumerable<IPivotCacheRecord> GetRecordsEnumerable();
		IEnumerable<IResponseField> GetFieldsEnumerable();
		bool AllowsMultiThreadedAccess { get; }
		List<PivotTableRefreshDataBucket> GetDataBuckets();
	}
	#region IResponseField
	public interface IResponseField {
		string Name { get; }
	}
	#endregion
}
