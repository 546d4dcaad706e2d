/*
 * Collects vertical-merge entries for each row as rows are imported, then writes them onto the
 * cells once the table is built. UpdateCellsVerticalMergeState runs per row. It adds that row's
 * merge entries to a dictionary keyed by the row and sets vertical alignment on cell ranges right
 * away. ApplyVerticalMerging later looks up each table row and sets the stored merge state on the
 * cell at each index. Rows with no row info add nothing.
 */
using System;
using System.Collections.Generic;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Import.Doc {
	public class VerticalMergingStateUpdater {
		/// <summary>
		/// Keyed by row instance; repeated calls for the same row append to one list in call order.
		/// </summary>
		readonly Dictionary<TableRow, List<VerticalMergeInfo>> verticalMergedCells = new Dictionary<TableRow, List<VerticalMergeInfo>>();
		protected Dictionary<TableRow, List<VerticalMergeInfo>> VerticalMergedCells { get { return verticalMergedCells; } }
		public void UpdateCellsVerticalMergeState(TableRow row, DocPropertyContainer propertyContainer) {
			AddVerticalMergedCells(row, propertyContainer);
			ApplyCellVerticalAlignmentActions(row, propertyContainer);
		}
		public void ApplyVerticalMerging(Table table) {
			int rowCount = table.Rows.Count;
			for (int i = 0; i < rowCount; i++) {
				TableRow row = table.Rows[i];
				List<VerticalMergeInfo> cellIndicies;
				if (!VerticalMergedCells.TryGetValue(row, out cellIndicies))
					continue;
				int cellCount = cellIndicies.Count;
				for (int j = 0; j < cellCount; j++) {
					VerticalMergeInfo info = cellIndicies[j];
					// Skips entries whose index is beyond the row, such as index 5 in a 3-cell
					// row.
					if (info.CellIndex >= row.Cells.Count)
						continue;
					row.Cells[info.CellIndex].VerticalMerging = info.MergingState;
				}
			}
		}
		void AddVerticalMergedCells(TableRow row, DocPropertyContainer propertyContainer) {
			if (propertyContainer.TableRowInfo == null)
				return;
			List <VerticalMergeInfo> cellIndicies = GetVerticalMergingInfo(row);
			List<VerticalMergeInfo> resInfo = propertyContainer.TableRowInfo.VerticalMerging;
			int count = resInfo.Count;
			for (int i = 0; i < count; i++) {
				cellIndicies.Add(resInfo[i]);
			}
		}
		void ApplyCellVerticalAlignmentActions(TableRow row, DocPropertyContainer propertyContainer) {
			if (propertyContainer.TableRowInfo == null)
				return;
			int count = propertyContainer.TableRowInfo.CellRangeVerticalAlignmentActions.Count;
			int cellCount = row.Cells.Count;
			for (int i = 0; i < count; i++) {
				CellRangeVerticalAlignmentOperand operand = propertyContainer.TableRowInfo.CellRangeVerticalAlignmentActions[i];
				// Clamps the range to the row, so StartIndex -2 and EndIndex 10 on a 4-cell row
				// cover cells 0 to 3.
				for (int j = Math.Max(0, operand.StartIndex); j <= operand.EndIndex && j < cellCount; j++) {
					row.Cells[j].Properties.VerticalAlignment = operand.VerticalAlignment;
				}
			}
		}
		/// <summary>
		/// Creates and stores an empty list the first time a row is seen.
		/// </summary>
		List<VerticalMergeInfo> GetVerticalMergingInfo(TableRow row) {
			List<VerticalMergeInfo> cellIndicies;
			if (!VerticalMergedCells.TryGetValue(row, out cellIndicies)) {
				cellIndicies = new List<VerticalMergeInfo>();
				VerticalMergedCells.Add(row, cellIndicies);
			}
			return cellIndicies;
		}
	}
}
