/*
 * Holds per-field pivot cache import data; item info sits in a dictionary keyed by int that starts
 * empty.
 */
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Import.Xls {
	public class XlsPivotCacheFieldInfo {
		public Dictionary<int, XlsPivotCacheItemInfo> PivotItemsInfo { get; set; } = new Dictionary<int, XlsPivotCacheItemInfo>();
		public string Caption { get; set; }
		public string PropertyName { get; set; }
		public List<int> MemberPropertyMap { get; set; }
	}
}
