/*
 * Table steps for a range copy: test whether a target range can take a table, create a copy given
 * names in use, resize or re-range an existing table, restore a source table, or remove one.
 */
using System.Collections.Generic;
namespace CYMENEX.SyvoRia.Model.CopyOperation {
	public interface IRangeCopyTablePart {
		bool CanInsert(CellRange targetObjectRange);
		Table CreateTargetTable(Table sourceTable, CellRange newRange, ISet<string> existingTableNames, CellRange currentTargetRange);
		/// <summary>
		/// Resizes by a count of rows, while ChangeExistingTableRange takes an explicit range.
		/// </summary>
		void ResizeExistingTableRange(Table sourceTable, int additionalRows);
		void ChangeExistingTableRange(Table sourceTable, CellRange resizedRange);
		void RetrieveSourceTableBackInCollection(Table sourceTable);
		void RemoveTableAndUpdateFormulaReferences(Table sourceTable);
	}
}
