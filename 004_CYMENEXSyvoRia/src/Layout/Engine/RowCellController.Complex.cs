/*
 * Builds one page's cell text boxes row by row while taking merged cells into account. Merged-cell
 * boxes are generated up front. Then the print range's formats are walked, and a cell not taken as
 * a merged range gets a single-cell box. When the row changes, that row's single boxes are clipped
 * so they stay out of merged boxes crossing it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Layout.Engine
{
	#region PreliminaryRowCellsWithMergedCellsController
	public class PreliminaryRowCellsWithMergedCellsController : PreliminaryRowCellsController
	{
		public PreliminaryRowCellsWithMergedCellsController(PreliminaryPage page) : base(page)
		{
		}
		protected override void GenerateCellsContentCore(DocumentLayoutCalculatorBase layoutCalculator, PreliminaryGridInfo gridInfo) {
			List<ComplexCellTextBox> mergedCellBoxes = layoutCalculator.GeneratePageMergedCells(Page, gridInfo.MergedCells);
			RangeFormatsEnumerator formats = new RangeFormatsEnumerator(gridInfo.PrintRange, true);
			while (formats.MoveNext()) {
				int currentRowIndex = formats.RowIndex;
				// On a new model row, the previous row is clipped and finished, then the
				// controller is re-initialized for this row, mapped to its grid row on the page.
				if (currentRowIndex != ModelRowIndex) {
					ApplyComplexCellsClip(mergedCellBoxes);
					FinishRow(layoutCalculator);
					Init(currentRowIndex, Page.GridRows.TryCalculateIndex(currentRowIndex));
				}
				// Rows with no grid row on this page get a negative index, and all their cells are
				// skipped.
				if (GridRowIndex < 0)
					continue;
				int currentColumnIndex = formats.ColumnIndex;
				FormatProvider format = formats.Current;
				bool processedAsMergedCell = format.TryGetMergedRange(Page.Sheet);
				if(!processedAsMergedCell)
					AppendSingleCellTextBox(layoutCalculator, currentColumnIndex, currentRowIndex, format);
			}
			// Clips the final row, which the loop leaves unclipped.
			ApplyComplexCellsClip(mergedCellBoxes);
		}
		void ApplyComplexCellsClip(List<ComplexCellTextBox> mergedCellBoxes) {
			if (SingleBoxes.Count <= 0)
				return;
			int mergedCellCount = mergedCellBoxes.Count;
			if (mergedCellCount <= 0)
				return;
			for (int i = 0; i < mergedCellCount; ++i) {
				ComplexCellTextBox mergedCell = mergedCellBoxes[i];
				// Only merged boxes whose clipped row span includes the current grid row affect
				// it.
				if (mergedCell.ClipFirstRowIndex <= GridRowIndex && GridRowIndex <= mergedCell.ClipLastRowIndex)
					ApplyComplexCellClip(mergedCell);
			}
		}
		void ApplyComplexCellClip(ComplexCellTextBox mergedCell) {
			ApplyLeftComplexCellBound(mergedCell);
			ApplyRightComplexCellBound(mergedCell);
		}
		void ApplyLeftComplexCellBound(ComplexCellTextBox complexCell) {
			int indexLeftBound = Algorithms.BinarySearchReverseOrder(SingleBoxes, new SingleCellTextBoxGridColumnComparable(complexCell.ClipFirstColumnIndex));
			Debug.Assert(indexLeftBound < 0);
			// A miss is expected here, and complementing it gives the position where the merged
			// cell's first column falls among the single boxes.
			indexLeftBound = ~indexLeftBound;
			if (indexLeftBound > SingleBoxes.Count)
				return;
			if (indexLeftBound > 0) {
				SingleCellTextBox prevSingleCell = SingleBoxes[indexLeftBound - 1];
				// The box before that position must not reach into the merged cell: with merged
				// first column 5 and a box clip end of 8, the end becomes 4.
				prevSingleCell.ClipLastColumnIndex = Math.Min(prevSingleCell.ClipLastColumnIndex, (short)(complexCell.ClipFirstColumnIndex - 1));
			}
		}
		void ApplyRightComplexCellBound(ComplexCellTextBox complexCell) {
			int indexRightBound = Algorithms.BinarySearchReverseOrder(SingleBoxes, new SingleCellTextBoxGridColumnComparable(complexCell.ClipLastColumnIndex));
			Debug.Assert(indexRightBound < 0);
			indexRightBound = ~indexRightBound;
			if (indexRightBound >= SingleBoxes.Count)
				return;
			SingleCellTextBox nextSingleCell = SingleBoxes[indexRightBound];
			// The box at the insertion position is made to start after the merged cell: merged
			// last column 7 and box start 3 give a start of 8.
			nextSingleCell.ClipFirstColumnIndex = Math.Max(nextSingleCell.ClipFirstColumnIndex, (short)(complexCell.ClipLastColumnIndex + 1));
		}
	}
   #endregion
   #region SingleCellTextBoxGridColumnComparable
	class SingleCellTextBoxGridColumnComparable : IComparable<SingleCellTextBox>
	{
		readonly int gridColumnIndex;
		public SingleCellTextBoxGridColumnComparable(int gridColumnIndex) {
			this.gridColumnIndex = gridColumnIndex;
		}
		public int CompareTo(SingleCellTextBox other) {
			// Positive when the box lies right of the target column, zero when it is on the same
			// column.
			return other.GridColumnIndex - gridColumnIndex;
		}
	}
   #endregion
}
