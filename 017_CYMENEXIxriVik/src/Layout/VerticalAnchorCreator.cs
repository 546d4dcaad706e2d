/*
 * Builds the anchor for the boundary between two table rows given by index, where an above index
 * below zero means there is no row above. Create runs the subclass steps in a fixed order,
 * computing borders first because the bottom indent is derived from them. It then converts both
 * indents from model to layout units and returns an anchor at position 0. The no-spacing variant
 * reduces each pair of facing cell borders to the single border that is drawn.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Office;
using CYMENEX.IxriVik.Layout.TableLayout;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Layout {
	using System.Linq;
	abstract class VerticalAnchorCreator {
		readonly Table table;
		readonly TableBorderCalculator borderCalculator;
		readonly int aboveRowIndex;
		readonly int belowRowIndex;
		protected VerticalAnchorCreator(Table table, int aboveRowIndex, int belowRowIndex, TableBorderCalculator borderCalculator) {
			this.table = table;
			this.aboveRowIndex = aboveRowIndex;
			this.belowRowIndex = belowRowIndex;
			this.borderCalculator = borderCalculator;
		}
		protected TableBorderCalculator BorderCalculator { get { return borderCalculator; } }
		protected Table Table { get { return table; } }
		protected int AboveRowIndex { get { return aboveRowIndex; } }
		protected int BelowRowIndex { get { return belowRowIndex; } }
		public TableCellVerticalAnchor Create() {
			List<HorizontalCellBordersInfo> cellBorders = CalculateCellBorders();
			int textIndentTop = CalculateTopTextIndent();
			int textIndentBottom = CalculateBottomTextIndent(cellBorders);
			DocumentModelUnitToLayoutUnitConverter converter = Table.DocumentModel.ToDocumentLayoutUnitConverter;
			return new TableCellVerticalAnchor(0, converter.ToLayoutUnits(textIndentTop), converter.ToLayoutUnits(textIndentBottom), cellBorders);
		}
		protected abstract int CalculateBottomTextIndent(List<HorizontalCellBordersInfo> cellBorders);
		protected abstract int CalculateTopTextIndent();
		protected abstract List<HorizontalCellBordersInfo> CalculateCellBorders();
	}
	class NoSpacingVericalAnchorCreator : VerticalAnchorCreator {
		public NoSpacingVericalAnchorCreator(Table table, int aboveRowIndex, int belowRowIndex, TableBorderCalculator borderCalculator)
			: base(table, aboveRowIndex, belowRowIndex, borderCalculator) {
		}
		protected override List<HorizontalCellBordersInfo> CalculateCellBorders() {
			return GetAnchorBorders();
		}
		/// <summary>
		/// Takes the largest margin-plus-border over the above row's cells, minus the thickest
		/// border there. Example: cells with (margin 50, border 20) and (60, 5) give 70 − 20 = 50.
		/// The two maxima may come from different cells.
		/// </summary>
		protected override int CalculateTopTextIndent() {
			TableRow aboveRow = AboveRowIndex >= 0 ? Table.Rows[AboveRowIndex] : null;
			if (aboveRow == null)
				return 0;
			int maxLineThickness = 0;
			int result = 0;
			for (int i = 0; i < aboveRow.Cells.Count; i++) {
				TableCell aboveCell = aboveRow.Cells[i];
				int cellBottomMargin = aboveCell.GetActualCellBottomMargin();
				int borderThickness = BorderCalculator.GetActualWidthInModelUnits(aboveCell.GetActualBottomCellBorder());
				result = Math.Max(result, cellBottomMargin + borderThickness);
				maxLineThickness = Math.Max(maxLineThickness, borderThickness);
			}
			return result - maxLineThickness;
		}
		/// <summary>
		/// Indexes Table.Rows directly, so BelowRowIndex must name an existing row. Returns the
		/// larger of two values, both in model units: the below row's thickest top border plus top
		/// margin, and the thickest resolved border that is not between merged cells.
		/// </summary>
		protected override int CalculateBottomTextIndent(List<HorizontalCellBordersInfo> cellBorders) {
			TableRow belowRow = Table.Rows[BelowRowIndex];
			int rowTopMargins = 0;
			for (int i = 0; i < belowRow.Cells.Count; i++) {
				TableCell belowCell = belowRow.Cells[i];
				int cellTopMargin = belowCell.GetActualCellTopMargin();
				int borderThickness = BorderCalculator.GetActualWidthInModelUnits(belowCell.GetActualTopCellBorder());
				rowTopMargins = Math.Max(rowTopMargins, borderThickness + cellTopMargin);
			}
			int mergedCellsBottomMargin = 0;
			foreach (HorizontalCellBordersInfo item in cellBorders) {
				if (!item.IsBetweenMergedCells())
					mergedCellsBottomMargin = Math.Max(mergedCellsBottomMargin, BorderCalculator.GetActualWidthInModelUnits(item.Border));
			}
			return Math.Max(rowTopMargins, mergedCellsBottomMargin);
		}
		/// <summary>
		/// Out-of-range indices become null rows. The iterator yields an above/below pair at each
		/// step, and each pair is reduced to one entry.
		/// </summary>
		List<HorizontalCellBordersInfo> GetAnchorBorders() {
			TableRow aboveRow = AboveRowIndex >= 0 ? Table.Rows[AboveRowIndex] : null;
			TableRow belowRow = BelowRowIndex < Table.Rows.Count ? Table.Rows[BelowRowIndex] : null;
			TableCellBorderIterator iterator = new TableCellBorderIterator(aboveRow, belowRow);
			List<HorizontalCellBordersInfo> result = new List<HorizontalCellBordersInfo>();
			while (iterator.MoveNext()) {
				HorizontalCellBordersInfo aboveInfo = iterator.CurrentAboveInfo;
				HorizontalCellBordersInfo belowInfo = iterator.CurrentBelowInfo;
				HorizontalCellBordersInfo borderInfo = ResolveBorder(Table, aboveInfo, belowInfo);
				result.Add(borderInfo);
			}
			return result;
		}
		/// <summary>
		/// At least one side must be present. GetBorderSource returns one of the two infos, and
		/// border1 is kept if its info equals the result. When both are equal, the upper border
		/// wins.
		/// </summary>
		HorizontalCellBordersInfo ResolveBorder(Table table, HorizontalCellBordersInfo border1, HorizontalCellBordersInfo border2) {
			System.Diagnostics.Debug.Assert(border1 != null || border2 != null);
			if (border1 == null)
				return border2;
			if (border2 == null)
				return border1;
			IBorderInfo borderInfo = TableBorderCalculator.GetBorderSource(table.DocumentModel, border1.Border.Info, border2.Border.Info);
			if (border1.Border.Info.IsEqual(borderInfo))
				return border1;
			return border2;
		}
	}
}
