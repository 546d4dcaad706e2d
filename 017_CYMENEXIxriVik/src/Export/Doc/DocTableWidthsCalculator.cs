/*
 * Supplies DOC-export table width rules. A cell's content width is its preferred width when that
 * is given in model units; otherwise it is a default per spanned column, with minimum and maximum
 * equal. Cached layout is never reused, and no layout info is created.
 */
namespace CYMENEX.IxriVik.Export.Doc {
	using System;

	using CYMENEX.Utils;
	using CYMENEX.IxriVik.Model;
	using CYMENEX.IxriVik.Tables.Native;
	using CYMENEX.Office;

	#region DocTableWidthsCalculator
	public class DocTableWidthsCalculator : TableWidthsCalculatorBase {
		const int defaultPreferredWidthInTwips = 168;
		internal const int DefaultPercentBaseWidthInTwips = 7200;
		public DocTableWidthsCalculator(DocumentModelUnitToLayoutUnitConverter converter)
			: base(converter) {
		}
		#region Overrides of TableWidthsCalculatorBase
		protected internal override WidthsContentInfo CalculateCellContentWidthsCore(TableCell cell, bool smpleView) {
			// A preferred width in other units, or a model-unit width of 0, falls back to 168
			// converted once and multiplied by the span, so a three-column span gets three times
			// that.
			int preferredWidth = 0;
			if (cell.PreferredWidth.Type == WidthUnitType.ModelUnits) {
				preferredWidth = Converter.ToLayoutUnits(cell.PreferredWidth.Value);
			}
			if (preferredWidth == 0) {
				preferredWidth = Converter.ToLayoutUnits(defaultPreferredWidthInTwips) * cell.ColumnSpan;
			}
			return new WidthsContentInfo(preferredWidth, preferredWidth);
		}
		public override bool CanUseCachedTableLayoutInfo(TableLayoutInfo tableLayoutInfo) {
			return false; 
		}
		public override TableLayoutInfo CreateTableLayoutInfo(TableGrid tableGrid, int maxTableWidth, bool simpleView) {
			return null;
		}
		#endregion
	}
	#endregion
}
