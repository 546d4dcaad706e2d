/*
 * Two named list types, one of ints and one of strings, adding no members.
 */
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Import.Xls {
	public class XlsPivotConsolidationCacheRangeMap : List<int> {
	}

	public class XlsPivotConsolidationCachePage : List<string> {
	}
}
