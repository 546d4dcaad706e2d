/*
 * Turns a sequence of cells into border line boxes for one border side, skipping cells whose
 * primary container is hidden. Each box takes its line style and color from the cell's actual
 * border through the given accessor. A cell at the infinity start index yields a box that
 * stretches to the infinity end index, a cell beyond it ends the enumeration, and any other cell
 * covers just its own index.
 */
using CYMENEX.SyvoRia.Model;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using CYMENEX.Utils;
namespace CYMENEX.SyvoRia.PrintLayoutEngine {
	#region SingleBorderLineEnumerator
	public class SingleBorderLineEnumerator : IEnumerator<BorderLineBox> {
		readonly BorderDirectionBase direction;
		readonly IEnumerator<ICell> primaryCells;
		readonly BorderSideAccessor primaryAccessor;
		readonly int infinityStartModelIndex;
		readonly int infinityEndModelIndex;
		/// <summary>
		/// One value is overwritten on every MoveNext, so Current reflects only the latest visible
		/// cell.
		/// </summary>
		BorderLineBox current;
		public SingleBorderLineEnumerator(BorderDirectionBase direction, IEnumerator<ICell> primaryCells, BorderSideAccessor primaryAccessor, int infinityStartModelIndex, int infinityEndModelIndex) {
			Guard.ArgumentNotNull(direction, "direction");
			Guard.ArgumentNotNull(primaryCells, "primaryCells");
			Guard.ArgumentNotNull(primaryAccessor, "primaryAccessor");
			this.direction = direction;
			this.primaryCells = primaryCells;
			this.primaryAccessor = primaryAccessor;
			this.infinityStartModelIndex = infinityStartModelIndex;
			this.infinityEndModelIndex = infinityEndModelIndex;
		}
		public BorderLineBox Current { get { return current; } }
		#region Dispose
		public void Dispose() {
		}
		#endregion
		object IEnumerator.Current { get { return current; } }
		public bool MoveNext() {
			ICell cell = MoveToNextVisibleCell();
			if (cell == null)
				return false;
			int modelIndex = direction.GetPrimaryDirectionModelIndex(cell);
			// With infinity start 10 and end 16384, cell 7 gives 7..7, cell 10 gives 10..16384,
			// and cell 11 returns false.
			if (modelIndex > infinityStartModelIndex) 
				return false;
			IActualBorderInfo borderInfo = cell.ActualBorder;
			current.LineStyle = primaryAccessor.GetLineStyle(borderInfo);
			current.ColorIndex = primaryAccessor.GetLineColorIndex(borderInfo);
			if (modelIndex == infinityStartModelIndex) {
				current.FirstGridIndex = modelIndex;
				current.LastGridIndex = this.infinityEndModelIndex;
				Debug.Assert(current.FirstGridIndex <= current.LastGridIndex);
			}
			else {
				current.FirstGridIndex = modelIndex;
				current.LastGridIndex = modelIndex;
			}
			return true;
		}
		public void Reset() {
			// Only the cell source is rewound; Current keeps its last value until the next
			// MoveNext.
			primaryCells.Reset();
		}
		ICell MoveToNextVisibleCell() {
			// Loops past hidden cells and returns null once the source is exhausted, which
			// MoveNext treats as the end.
			while (true) {
				if (!primaryCells.MoveNext())
					break;
				if (direction.IsPrimaryContainerVisible(primaryCells.Current))
					return primaryCells.Current;
			}
			return null;
		}
	}
	#endregion
}
