/*
 * Variant of the cell content generator that leaves cells inside merged ranges to merged-cell
 * boxes. PreliminaryMergedCellsBoxCalculator builds those boxes first. The rows are then
 * enumerated as in the base class, but rows that do not map to the page grid are skipped. Before
 * each FinishRow, ApplyComplexCellsClip stops the row's single boxes at the edges of any merged
 * box spanning the current grid row.
 */
namespace CYMENEX.SyvoRia.PrintLayoutEngine {
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using CYMENEX.Utils;
	using CYMENEX.SyvoRia.Model;
	using CYMENEX.SyvoRia.Printing;
	using CYMENEX.SyvoRia.XtraExport;

	public class PreliminaryCellsContentGeneratorWithMergedCells : PreliminaryCellsContentGenerator {
		readonly List<CellRange> mergedCells;
		/// <summary>
		/// Built from mergedCells on the first read of MergedCellTree and reused for every later
		/// cell lookup.
		/// </summary>
		CellRangesCachedRTree mergedCellTree;
		public PreliminaryCellsContentGeneratorWithMergedCells(Page page, PreliminaryDocumentLayout layout, DocumentLayoutCache cache, List<CellRange> mergedCells)
			: base(page, layout, cache) {
			Guard.ArgumentNotNull(mergedCells, "mergedCells");
			this.mergedCells = mergedCells;
		}
		public CellRangesCachedRTree MergedCellTree {
			get {
				if (mergedCellTree != null)
					return mergedCellTree;
				mergedCellTree = new CellRangesCachedRTree();
				if (mergedCells == null)
					return mergedCellTree;
				mergedCellTree.InsertRange(mergedCells);
				return mergedCellTree;
			}
		}
		protected override void GenerateCellsContentCore() {
			List<MergedCellsTextBox> boxes = PreliminaryMergedCellsBoxCalculator.CreateMergedCellsLayout(Sheet, Layout.MergedCellsTextBoxes, Cache, Page, mergedCells, DisplayFormatBuilder);
			RangeFormatsEnumerator enumerator = new RangeFormatsEnumerator(Layout.ExtendedPrintRange);
			while (enumerator.MoveNext()) {
				int rowIndex = enumerator.RowIndex;
				if (rowIndex != ModelRowIndex) {
					// Clipping against merged boxes comes before FinishRow, so the long text box
					// calculation works on the narrowed ranges.
					ApplyComplexCellsClip(boxes);
					FinishRow();
					Init(rowIndex, Page.GridRows.TryCalculateIndex(rowIndex));
				}
				// The row is not on this page's grid; its cells are skipped, but the previous row
				// has already been finished above.
				if (GridRowIndex < 0)
					continue;
				int column = enumerator.ColumnIndex;
				// A cell inside a merged range gets no single box of its own.
				CellRange cellRange = MergedCellTree.Search(column, rowIndex);
				if (cellRange == null) {
					short gridColumnIndex = (short) Page.GridColumns.TryCalculateIndex(column);
					if (gridColumnIndex >= 0)
						AppendSingleCellTextBox(column, rowIndex, gridColumnIndex, enumerator.Current);
				}
			}
			// Clips the last row. FinishRow for that row follows in GenerateContent after this
			// method returns.
			ApplyComplexCellsClip(boxes);
		}
		protected void ApplyComplexCellsClip(List<MergedCellsTextBox> boxes) {
			if (SingleBoxes.Count <= 0)
				return;
			int boxesCount = boxes.Count;
			if (boxesCount <= 0)
				return;
			for (int i = 0; i < boxesCount; i++) {
				MergedCellsTextBox mergedBox = boxes[i];
				// A merged box applies only when its clipped row range contains the current grid
				// row.
				if (mergedBox.ClipFirstRowIndex <= GridRowIndex && GridRowIndex <= mergedBox.ClipLastRowIndex)
					ApplyComplexCellClip(mergedBox);
			}
		}
		void ApplyComplexCellClip(MergedCellsTextBox box) {
			ApplyLeftComplexCellBound(box);
			ApplyRightComplexCellBound(box);
		}
		void ApplyLeftComplexCellBound(MergedCellsTextBox mergedBox) {
			// The assert expects no single box at the merged box's first column. ~index gives the
			// insertion position, and the box just before it has its right clip capped. Example: a
			// merged first column of 4 limits ClipLast to 3. Math.Min keeps an existing tighter
			// clip.
			int index = CYMENEX.Utils.Algorithms.BinarySearchReverseOrder(SingleBoxes, new BoxGridColumnComparable(mergedBox.ClipFirstColumnIndex));
			Debug.Assert(index < 0);
			index = ~index;
			if (index > SingleBoxes.Count) 
				return;
			if (index > 0) {
				SingleCellTextBox prevBox = SingleBoxes[index - 1];
				prevBox.ClipLastColumnIndex = Math.Min(prevBox.ClipLastColumnIndex, (short) (mergedBox.ClipFirstColumnIndex - 1));
			}
		}
		void ApplyRightComplexCellBound(ComplexCellTextBox mergedBox) {
			// The box at the insertion position for the merged box's last column has its left clip
			// raised. Example: a merged last column of 6 gives ClipFirst at least 7. If no box
			// lies past that position, nothing changes.
			int index = CYMENEX.Utils.Algorithms.BinarySearchReverseOrder(SingleBoxes, new BoxGridColumnComparable(mergedBox.ClipLastColumnIndex));
			Debug.Assert(index < 0);
			index = ~index;
			if (index >= SingleBoxes.Count)
				return;
			SingleCellTextBox box = SingleBoxes[index];
			box.ClipFirstColumnIndex = Math.Max(box.ClipFirstColumnIndex, (short) (mergedBox.ClipLastColumnIndex + 1));
		}
	}
}
