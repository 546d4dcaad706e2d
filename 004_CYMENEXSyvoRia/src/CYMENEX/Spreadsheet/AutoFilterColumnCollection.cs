/*
 * Read-only collection contract for auto-filter columns that adds membership and index lookup.
 */
using System.Collections;
using System.Collections.Generic;

namespace CYMENEX.Spreadsheet {
	public interface AutoFilterColumnCollection : CYMENEX.Office.ISimpleCollection<AutoFilterColumn>, IEnumerable<AutoFilterColumn>, ICollection {
		bool Contains(AutoFilterColumn filterColumn);
		int IndexOf(AutoFilterColumn filterColumn);
	}
}
