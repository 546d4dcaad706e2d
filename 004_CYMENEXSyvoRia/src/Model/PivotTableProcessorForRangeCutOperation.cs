/*
 * Adjusts pivot tables for a cut. Across worksheets it acts like a copy, while on the same
 * worksheet it may move the existing pivot table instead.
 */
using System.Collections.Generic;
namespace CYMENEX.SyvoRia.Model {
	#region PivotTableProcessorForRangeCutOperation
	public class PivotTableProcessorForRangeCutOperation : PivotTableProcessorForRangeCopyOperation {
		public PivotTableProcessorForRangeCutOperation(ITargetRangeCalculatorOwner rangeCopyOperation, IRangeCopyPivotTablePart rangeCopy)
			: base(rangeCopyOperation, rangeCopy) {
		}
		public override void Calculate(RangeCopyInfo rangeInfo, PivotTable sourceTable, IList<string> existingTableNames) {
			if (!Owner.IsEqualWorksheets) {
				base.Calculate(rangeInfo, sourceTable, existingTableNames);
			} else {
				// Cutting onto the same range changes nothing, so it returns early.
				if (rangeInfo.SourceAndTargetEquals)
					return;
				CellRange sourceRange = rangeInfo.SourceRange;
				CellRange largeTargetRange = rangeInfo.TargetBigRange;
				CellRangeBase wholeRange = sourceTable.WholeRange;
				SetupTargetTableRanges(sourceTable.Location, largeTargetRange);
				// Only a pivot table that lies wholly inside the cut source is moved. Every cell
				// the new location adds outside its current range must accept insertion, and the
				// &= means one refusal blocks the move.
				if (sourceRange.Includes(wholeRange)) {
					CellRangeBase srcTableIncudeTrg = this.ActualTargetTableRange.ExcludeRange(wholeRange);
					bool canTableInsert = true;
					srcTableIncudeTrg.ForEach(r => canTableInsert &= RangeCopy.CanInsert(r));
					if (canTableInsert)
						RangeCopy.ChangeExistingPivotTableRange(sourceTable, TargetTableRange);
				}
			}
		}
	}
	#endregion
}
