/*
 * Computes the boundary positions of the new cells created by splitting a cell into partsCount
 * equal-width parts, measured from the table's left edge by summing grid column widths. The merged
 * boundary list is then walked left to right against the column grid. Each boundary is pushed at
 * least DeltaBetweenColumnsUpdate+1 past the previous one and snapped to a nearby column edge.
 * Every moved value is written back into the per-cell distance lists through ChangeDistance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYMENEX.IxriVik.Tables.Native;
using CYMENEX.IxriVik.Internal;

namespace CYMENEX.IxriVik.Model {
	public class NormalizeTableGridAfterSplitCellHelper : NormalizeTableGridHelperBase {
		readonly int partsCount;
		public NormalizeTableGridAfterSplitCellHelper(Table table, List<TableCell> cells, int partsCount, TableGridColumnCollection gridColumns, bool useDeltaBetweenColumns)
			: base(table, cells, gridColumns, useDeltaBetweenColumns, false) {
			this.partsCount = partsCount;
		}
		protected internal override DistanceCollection CalculateDistancesToNewCellsCore(TableCellParameters cellParameters) {
			DistanceCollection distances = new DistanceCollection();
			TableCellCollection rowCells = Table.Rows[cellParameters.RowIndex].Cells;
			if (cellParameters.IndexInRow == rowCells.Count)
				return distances;
			int width = 0;
			int startOffset = 0;
			int startColumnIndex = cellParameters.StartColumnIndex;
			int endColumnIndex = cellParameters.EndColumnIndex;
			for (int i = 0; i <= endColumnIndex; i++) {
				int currentColumnWidth = GridColumns[i].Width;
				if (i < startColumnIndex)
					startOffset += currentColumnWidth;
				if (i >= startColumnIndex)
					width += currentColumnWidth;
			}
			// Integer division leaves any remainder to the last part, because the final boundary
			// is set to startOffset + width. For example, widths 100, 200, 300 split over columns
			// 1–2 into 2 parts give width 500 and boundaries 350 and 600, while width 501 gives
			// 350 and 601.
			int newCellWidth = width / partsCount;
			int currentDistance = startOffset;
			for (int i = 0; i < partsCount - 1; i++) {
				currentDistance += newCellWidth;
				distances.Add(currentDistance);
			}
			distances.Add(startOffset + width);
			return distances;
		}
		protected override void SnapDistanceToColumnGrid(List<int> mergedDistances, List<DistanceCollection> distancesToNewCells) {
			int gridColumnCount = GridColumns.Count;
			int distanceCount = mergedDistances.Count;
			int[] distanceToNewCellsSearchIndex = new int[distanceCount];
			int columnIndex = 0;
			int gridPosition = 0;
			// Moves to the column edge just before the first merged boundary, so the scan starts
			// there.
			while (columnIndex < gridColumnCount && gridPosition + GridColumns[columnIndex].Width < mergedDistances[0]) {
				gridPosition += GridColumns[columnIndex].Width;
				columnIndex++;
			}
			var minDistance = gridPosition + DeltaBetweenColumnsUpdate + 1;
			for (int i = 0; i < distanceCount; i++) {
				while (columnIndex < gridColumnCount && gridPosition < minDistance) {
					gridPosition += GridColumns[columnIndex].Width;
					columnIndex++;
				}
				int newDistance = mergedDistances[i];
				int oldDistance = newDistance;
				if (newDistance < minDistance)
					newDistance = minDistance;
				// Snaps only when the boundary lies within the tolerance of the column edge just
				// reached.
				if (columnIndex < gridColumnCount && Math.Abs(newDistance - gridPosition) <= DeltaBetweenColumnsUpdate)
					newDistance = gridPosition;
				if (oldDistance != newDistance) {
					ChangeDistance(distancesToNewCells, oldDistance, newDistance, distanceToNewCellsSearchIndex);
					mergedDistances[i] = newDistance;
				}
				minDistance = newDistance + DeltaBetweenColumnsUpdate + 1;
			}
		}
		void ChangeDistance(List<DistanceCollection> distancesToNewCells, int oldDistance, int newDistance, int[] startIndices) {
			int distancesToNewCellsCount = distancesToNewCells.Count;
			for (int i = 0; i < distancesToNewCellsCount; i++) {
				List<int> cellDistances = distancesToNewCells[i];
				// Per-list start indices make repeated equal values replace successive
				// occurrences, and only the first list holding a match is changed.
				int index = cellDistances.IndexOf(oldDistance, startIndices[i]);
				if (index >= 0) {
					cellDistances[index] = newDistance;
					startIndices[i] = index + 1;
					return;
				}
			}
		}
	}
}
