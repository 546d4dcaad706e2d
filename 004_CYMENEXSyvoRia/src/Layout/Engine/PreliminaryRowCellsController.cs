/*
 * Builds the single-cell text boxes for a preliminary page, row by row. It walks the print range's
 * cell formats and adds a box for each cell that has a formula, a known value type or a visible
 * format. When the enumerator reaches a new model row, the previous row is finished by computing
 * vertical border breaks, the per-row state is reset, and the page's long text boxes for the new
 * row are removed. Within a row, each non-empty cell narrows its own clip range and that of the
 * previous non-empty cell, so unrotated text overflows only across empty neighbours.
 */
using System.Collections.Generic;
using CYMENEX.Office.Core;
using CYMENEX.SyvoRia.Grid;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Layout.Boxes;

namespace CYMENEX.SyvoRia.Layout.Engine {
	#region PreliminaryRowCellsController
	public class PreliminaryRowCellsController {
		#region Fields
		private readonly PreliminaryPage page;
		List<SingleCellTextBox> singleBoxes;
		/// <summary>
		/// Page box count captured at Init, before any box of the current row is added.
		/// </summary>
		int initialSingleBoxCount;
		int modelRowIndex;
		int gridRowIndex;
		SingleCellTextBox lastNonEmptyCell;
		#endregion
		public PreliminaryRowCellsController(PreliminaryPage page) {
			CYMENEX.Utils.Guard.ArgumentNotNull(page, "page");
			this.page = page;
			// Model row -1 matches no enumerated row, so the first cell always triggers the
			// new-row path in GenerateCellsContentCore.
			this.Init(-1, 0); 
		}
		#region Properties
		public PreliminaryPage Page { get { return this.page; } }
		public List<SingleCellTextBox> SingleBoxes { get { return singleBoxes; } }
		public int InitialSingleBoxCount { get { return initialSingleBoxCount; } }
		public int ModelRowIndex { get { return modelRowIndex; } }
		public int GridRowIndex { get { return gridRowIndex; } }
		protected SingleCellTextBox LastNonEmptyCell { get { return lastNonEmptyCell; } set { lastNonEmptyCell = value; } }
		protected virtual bool ProcessContinuousRows { get { return false; } }
		Worksheet Sheet { get { return page.Sheet; } }
		#endregion
		public void GenerateCellsContent(DocumentLayoutCalculatorBase layoutCalculator, PreliminaryGridInfo gridInfo) {
			GenerateCellsContentCore(layoutCalculator, gridInfo);
			// The loop only finishes a row when the next one begins, so the last row is finished
			// here.
			FinishRow(layoutCalculator);
		}
		protected void FinishRow(DocumentLayoutCalculatorBase layoutCalculator) {
			VerticalBorderBreaksCalculator calculator = new VerticalBorderBreaksCalculator();
			calculator.CalculateBreaks(layoutCalculator, this);
		}		
		protected void Init(int modelRowIndex, int gridRowIndex) { 
			this.modelRowIndex = modelRowIndex;
			this.gridRowIndex = gridRowIndex;
			this.singleBoxes = new List<SingleCellTextBox>();
			this.lastNonEmptyCell = null;
			this.initialSingleBoxCount = page.Boxes.Count;
		}
		protected SingleCellTextBox CreateSingleBox(short gridColumnIndex, CellPosition position, FormatProvider formatProvider, DisplayFormat displayFormat) {
			SingleCellTextBox result = new SingleCellTextBox(formatProvider, displayFormat);
			result.GridColumnIndex = gridColumnIndex;
			result.GridRowIndex = gridRowIndex;
			// By default a box may clip up to the page's last grid column, which lets its text
			// overflow to the right.
			result.ClipLastColumnIndex = (short)(page.GridColumns.Count - 1);
			VariantValue cellValue = formatProvider.GetCellValue(Sheet, position);
			if (!cellValue.IsEmpty) {
				// Non-text values, any value while formulas are shown, and icon-set cells are
				// clipped to their own column. Only text with formulas hidden keeps the wide
				// range.
				if (!(!Sheet.ActiveView.ShowFormulas && cellValue.IsText) || displayFormat.PaintedCFInfo.HasIconSet) {
					result.ClipFirstColumnIndex = gridColumnIndex;
					result.ClipLastColumnIndex = gridColumnIndex;
				}
				// A new non-empty cell stops the previous one's overflow unless that cell is
				// rotated or has an icon set. For example, a previous clip end of 9 with the
				// current column at 5 becomes 4.
				if (lastNonEmptyCell != null) {
					DisplayAlignment alignment = lastNonEmptyCell.DisplayFormat.Alignment;
					int angle = Sheet.Workbook.UnitConverter.ModelUnitsToDegree(alignment.TextRotation);
					bool rotated = CYMENEX.Office.Utils.RotatedTextUtils.IsRotated(angle);
					if (!rotated) {
						if (!lastNonEmptyCell.DisplayFormat.PaintedCFInfo.HasIconSet)
							if (lastNonEmptyCell.ClipLastColumnIndex > gridColumnIndex - 1)
								lastNonEmptyCell.ClipLastColumnIndex = (short)(gridColumnIndex - 1);
					}
					angle = Sheet.Workbook.UnitConverter.ModelUnitsToDegree(result.DisplayFormat.Alignment.TextRotation);
					rotated = CYMENEX.Office.Utils.RotatedTextUtils.IsRotated(angle);
					if (!rotated) {
						// An unrotated box cannot clip further left than the column after the
						// previous non-empty cell. With the previous cell at column 2, the first
						// clip column is raised to at least 3.
						short leftColumnIndex = (short)(lastNonEmptyCell.GridColumnIndex + 1);
						if (result.ClipFirstColumnIndex < leftColumnIndex)
							result.ClipFirstColumnIndex = leftColumnIndex;
					}
				}
				// Empty cells never replace this reference, so overflow passes across them.
				lastNonEmptyCell = result;
			}
			return result;
		}
		protected virtual void GenerateCellsContentCore(DocumentLayoutCalculatorBase layoutCalculator, PreliminaryGridInfo gridInfo) {                       
			RangeFormatsEnumerator rangeProvider = new RangeFormatsEnumerator(gridInfo.PrintRange, false);
			while (rangeProvider.MoveNext()) {
				int rowIndex = rangeProvider.RowIndex;
				// Rows arrive grouped by row, so a change of row index means the previous row is
				// complete.
				if (rowIndex != this.ModelRowIndex) {
					this.FinishRow(layoutCalculator);
					this.Init(rowIndex, this.Page.GridRows.CalculateExactOrNearItem(rowIndex));
					this.Page.RemoveLongTextBoxes(layoutCalculator.VerticalBorderBreaks, this.ModelRowIndex, this.GridRowIndex);
				}
				AppendSingleCellTextBox(layoutCalculator, rangeProvider.ColumnIndex, rowIndex, rangeProvider.Current);
			}
		}
		protected void AppendSingleCellTextBox(DocumentLayoutCalculatorBase layoutCalculator, int column, int row, FormatProvider provider) {
			// Columns outside this page's grid give a negative index and produce no box.
			short gridColumnIndex = (short)this.Page.GridColumns.TryCalculateIndex(column);
			if (gridColumnIndex < 0)
				return;
			CellPosition position = new CellPosition(column, row);
			DisplayFormatBuilder builder = layoutCalculator.Layout.DisplayFormatBuilder;
			DisplayFormat resDisplayFormat = builder.CreateDisplayFormat(this.Page.Sheet, position, provider);
			DisplayFormatOptions displayFormatOptions = builder.Options;
			// A cell gets a box only if it exists and has a formula or a known value type, or if
			// its format is visibly painted.
			if ((provider.HasCell && (displayFormatOptions.HasFormula || displayFormatOptions.CellValueType != CellValueType.Unknown)) || layoutCalculator.CheckVisibleFormat(resDisplayFormat)) {
				SingleCellTextBox box = CreateSingleBox(gridColumnIndex, position, provider, resDisplayFormat);
				// Each box goes both to this row's list and to the page.
				singleBoxes.Add(box);
				this.page.Boxes.Add(box);
			}
		}
	}
	#endregion
}
