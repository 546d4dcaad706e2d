/*
 * Reconciles the column grids of several tables after their rows have been joined into tables[0].
 * For each source table, column boundaries are built from the cumulative grid widths, and each
 * boundary records which boundaries its cells reach on each side. All boundaries are collected
 * into one sorted shared list. A new boundary within Delta of an existing one is snapped onto it
 * when that keeps the neighboring boundaries in order; otherwise it is inserted. Each source's row
 * block then has GridBefore, ColumnSpan and GridAfter recounted against the shared list, and the
 * table is normalized.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Utils;
namespace CYMENEX.IxriVik.Model {
	#region TableGridMerger
	public class TableGridMerger {
		readonly int delta;
		readonly Table[] tables;
		public TableGridMerger(Table[] tables) {
			this.tables = tables;
			Guard.ArgumentPositive(tables.Length, "tables.Length");
			// Boundaries closer together than this document-wide minimum are treated as one.
			this.delta = tables[0].DocumentModel.GetMinDistanceBetweenTableGridPositions();
		}
		public void MergeGrids(Tables.Native.TableGrid[] tableGrids, int[] sourceTableRowsCount) {
			List<int> totalPositions = new List<int>();
			List<int[]> tablePositions = CalculateMergedPositions(tables, tableGrids, totalPositions, sourceTableRowsCount);
			Table table = tables[0];
			int startIndex = 0;
			for (int i = 0; i < tables.Length; i++) {
				// Each source table's rows form a contiguous block in tables[0], in source order.
				// Example: row counts 3 and 2 map to rows 0–2 and 3–4.
				MergeGridCore(table, startIndex, startIndex + sourceTableRowsCount[i] - 1, tablePositions[i], totalPositions);
				startIndex += sourceTableRowsCount[i];
			}
			table.NormalizeTableGrid();
			table.NormalizeCellColumnSpans();
		}
		public int Delta { get { return delta; } }
		List<int[]> CalculateMergedPositions(Table[] tables, Tables.Native.TableGrid[] tableGrids, List<int> totalPositions, int[] sourceTableRowsCount) {
			List<PositionInfo[]> absolutePositions = new List<PositionInfo[]>(tableGrids.Length);
			int count = tableGrids.Length;
			for (int i = 0; i < count; i++) {
				absolutePositions.Add(CalculateAbsolutePositions(tables[i], tableGrids[i].Columns, sourceTableRowsCount[i]));
			}
			AdjustNearestPositions(absolutePositions, totalPositions);
			List<int[]> result = new List<int[]>(tableGrids.Length);
			for (int i = 0; i < count; i++)
				result.Add(GetPositions(absolutePositions[i]));
			return result;
		}
		int[] GetPositions(PositionInfo[] positionInfo) {
			int length = positionInfo.Length;
			int[] result = new int[length];
			for (int i = 0; i < length; i++)
				result[i] = positionInfo[i].Position;
			return result;
		}
		/// <summary>
		/// Returns colCount + 1 boundaries; example widths 100 and 200 give 0, 100 and 300.
		/// MinRight is the nearest boundary index that any cell starting here ends at, and MaxLeft
		/// is the farthest start index of any cell ending here. int.MaxValue and int.MinValue mean
		/// that no cell starts or ends at that boundary.
		/// </summary>
		PositionInfo[] CalculateAbsolutePositions(Table table, Tables.Native.TableGridColumnCollection columns, int rowCount) {
			int colCount = columns.Count;
			PositionInfo[] result = new PositionInfo[colCount + 1];
			int absolutePosition = 0;
			result[0] = new PositionInfo(0, 0, int.MaxValue);
			for (int i = 0; i < colCount; i++) {
				absolutePosition += columns[i].Width;
				result[i + 1] = new PositionInfo(absolutePosition, int.MinValue, int.MaxValue);
			}
			TableRowCollection rows = table.Rows;
			for (int i = 0; i < rowCount; i++) {
				TableRow row = rows[i];
				TableCellCollection cells = row.Cells;
				// Cells start after the row's GridBefore columns.
				int columnIndex = row.GridBefore;
				for (int j = 0; j < cells.Count; j++) {
					int nextColumnIndex = columnIndex + cells[j].ColumnSpan;
					// Writes directly into the array element because PositionInfo is a struct; a
					// local copy would not update the array.
					result[columnIndex].MinRight = Math.Min(result[columnIndex].MinRight, nextColumnIndex);
					result[nextColumnIndex].MaxLeft = Math.Max(result[nextColumnIndex].MaxLeft, columnIndex);
					columnIndex = nextColumnIndex;
				}
			}
			return result;
		}
		void AdjustNearestPositions(List<PositionInfo[]> absolutePositions, List<int> totalPositions) {
			// The list is seeded with 0 and kept sorted, so BinarySearch gives either a hit or the
			// bitwise complement of the insertion index.
			totalPositions.Add(0);
			for (int i = 0, count = absolutePositions.Count; i < count; i++) {
				PositionInfo[] positions = absolutePositions[i];
				for (int j = 0; j < positions.Length; j++) {
					int position = positions[j].Position;
					int index = totalPositions.BinarySearch(position);
					// A boundary that already exists in the shared list needs no change.
					if (index >= 0)
						continue;
					index = ~index;
					AdjustPosition(totalPositions, index, positions, j);
				}
			}
		}
		void AdjustPosition(List<int> totalPositions, int totalPositionIndex, PositionInfo[] positions, int positionIndex) {
			PositionInfo positionInfo = positions[positionIndex];
			if (AdjustRight(totalPositions, totalPositionIndex, positions, positionIndex))
				return;
			if (AdjustLeft(totalPositions, totalPositionIndex, positions, positionIndex))
				return;
			// Neither snap keeps the order, so the boundary is inserted at its sorted place.
			totalPositions.Insert(totalPositionIndex, positionInfo.Position);
		}
		/// <summary>
		/// Snaps to the next larger shared boundary p when three conditions hold. p must be less
		/// than Delta away. p must stay left of this table's next boundary, unless this is the last
		/// boundary or that next boundary is also within Delta. p must also stay left of the end of
		/// the shortest cell starting here. Example: with Delta 10, shared boundaries [0, 100,
		/// 300], and a position of 95 whose next own boundary is 290, the position moves to 100.
		/// </summary>
		bool AdjustRight(List<int> totalPositions, int totalPositionIndex, PositionInfo[] positions, int positionIndex) {
			PositionInfo positionInfo = positions[positionIndex];
			if (totalPositionIndex >= totalPositions.Count)
				return false;
			int p = totalPositions[totalPositionIndex];
			bool odd1 = (p - positionInfo.Position) < Delta;
			bool odd2 = (positionIndex == positions.Length - 1) || (positions[positionIndex + 1].Position - positionInfo.Position < Delta) || (p < positions[positionIndex + 1].Position);
			bool odd3 = (positionInfo.MinRight == int.MaxValue) || (p < positions[positionInfo.MinRight].Position);
			if (odd1 && odd2 && odd3) {
				// Written through the array, since positionInfo is a copy.
				positions[positionIndex].Position = p;
				return true;
			}
			return false;
		}
		/// <summary>
		/// Mirror of AdjustRight: snaps to the next smaller shared boundary under the same three
		/// tests, applied to the left-hand neighbors.
		/// </summary>
		bool AdjustLeft(List<int> totalPositions, int totalPositionIndex, PositionInfo[] positions, int positionIndex) {
			PositionInfo positionInfo = positions[positionIndex];
			if (totalPositionIndex <= 0)
				return false;
			int p = totalPositions[totalPositionIndex - 1];
			bool odd1 = (positionInfo.Position - p) < Delta;
			bool odd2 = (positionIndex == 0) || (positionInfo.Position - positions[positionIndex - 1].Position < Delta) || (p > positions[positionIndex - 1].Position);
			bool odd3 = (positionInfo.MaxLeft == int.MinValue) || (p > positions[positionInfo.MaxLeft].Position);
			if (odd1 && odd2 && odd3) {
				positions[positionIndex].Position = p;
				return true;
			}
			return false;
		}
		/// <summary>
		/// pos walks the table's own boundary indexes. Each span becomes the difference between the
		/// shared-list indexes of its snapped ends. Example: shared boundaries [0, 100, 150, 300]
		/// and a cell from 100 to 300 give 3 - 1 = 2 columns.
		/// </summary>
		void MergeGridCore(Table table, int startRowIndex, int endRowIndex, int[] tablePositions, List<int> totalPositions) {
			for (int i = startRowIndex; i <= endRowIndex; i++) {
				TableRow row = table.Rows[i];
				int pos = 0;
				int gridBefore = row.GridBefore;
				if (gridBefore != 0) {
					int newstop = pos + gridBefore;
					row.GridBefore = CalculateColumnSpan(totalPositions, tablePositions[0], tablePositions[newstop]);
					pos = newstop;
				}
				TableCellCollection cells = row.Cells;
				int count = row.Cells.Count;
				for (int ii = 0; ii < count; ii++) {
					TableCell cell = cells[ii];
					int newstop = pos + cell.ColumnSpan;
					// Kept at least 1, so a cell whose two edges snapped together still occupies a
					// column.
					cell.ColumnSpan = Math.Max(1, CalculateColumnSpan(totalPositions, tablePositions[pos], tablePositions[newstop]));
					pos = newstop;
				}
				int gridAfter = row.GridAfter;
				if (gridAfter != 0) {
					int newstop = pos + gridAfter;
					// Clamped to the last boundary so that a large GridAfter stays inside the
					// array.
					if (newstop >= tablePositions.Length)
						newstop = tablePositions.Length - 1;
					row.GridAfter = CalculateColumnSpan(totalPositions, tablePositions[pos], tablePositions[newstop]);
				}
			}
		}
		int CalculateColumnSpan(List<int> totalPositions, int startPos, int endPos) {
			// Every snapped or inserted position is in the shared list, so both searches are exact
			// hits.
			return totalPositions.BinarySearch(endPos) - totalPositions.BinarySearch(startPos);
		}
	}
	#endregion
	#region PositionInfo
	/// <summary>
	/// A mutable struct. Callers change it through the array element, never through a copy.
	/// </summary>
	public struct PositionInfo {
		public PositionInfo(int position, int maxLeft, int minRight) {
			Position = position;
			MaxLeft = maxLeft;
			MinRight = minRight;
		}
		public int Position { get; set; }
		public int MaxLeft { get; set; }
		public int MinRight { get; set; }
	}
	#endregion
}
