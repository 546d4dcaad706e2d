/*
 * Pivot table steps: test whether a target range can take one, create a copy given the names
 * already in use, or change an existing table's range.
 */
using System.Collections.Generic;
namespace CYMENEX.SyvoRia.Model.CopyOperation {
	public interface IRangeCopyPivotTablePart {
		bool CanInsert(CellRange targetObjectRange);
		void CreateTargetPivotTable(PivotTable sourceTable, CellRange newRange, IList<string> existingTableNames, CellRange currentTargetRange);
		void ChangeExistingPivotTableRange(PivotTable sourceTable, CellRange resizedRange);
	}
}
