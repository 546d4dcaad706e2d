/*
 * A collection of external workbooks that is both an ISimpleCollection and an ICollection, and
 * adds lookup by index, replacement at an index with or without an alias, and an Add that takes an
 * alias.
 */
namespace CYMENEX.Spreadsheet {
	using System.Collections.Generic;
	using CYMENEX.Office;

	public interface ExternalWorkbookCollection : CYMENEX.Office.ISimpleCollection<ExternalWorkbook>, ICollection<ExternalWorkbook> {
		int Count { get; }
		int IndexOf(ExternalWorkbook item);
		void Replace(int itemIndex, ExternalWorkbook newItem);
		void Replace(int itemIndex, ExternalWorkbook newItem, string alias);
		void Add(ExternalWorkbook item, string alias);
	}
}
