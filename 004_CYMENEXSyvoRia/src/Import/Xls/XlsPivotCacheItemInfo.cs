/*
 * Holds one pivot cache item's caption and its member property indexes.
 */
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Import.Xls {
	public class XlsPivotCacheItemInfo {
		public IList<int> ItemMemberPropertiesIndexes { get; set; }
		public string Caption { get; set; }
	}
}
