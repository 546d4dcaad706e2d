/*
 * Table width calculator that reads content only from paragraphs whose box collection is valid;
 * any other paragraph contributes empty widths and heights. An empty cell without a positive
 * model-unit preferred width gets a default minimum and maximum, scaled by its column span. Cached
 * layout info is never reused and none is created. The join subclass reports raw content widths,
 * ignoring indents and spacing.
 */
using System;
using CYMENEX.Office;
namespace CYMENEX.IxriVik.Model {
	#region SimpleTableWidthsCalculator
	public class SimpleTableWidthsCalculator : Tables.Native.TableWidthsCalculatorBase {
		const int defaultPreferredWidthInTwips = 120;
		internal const int DefaultPercentBaseWidthInTwips = 7200;
		public SimpleTableWidthsCalculator(DocumentModelUnitToLayoutUnitConverter converter)
			: base(converter) {
		}
		protected override Tables.Native.WidthsContentInfo CalculateParagraphWidths(Paragraph paragraph, bool isSingleParagraph) {
			if (paragraph.BoxCollection.IsValid) {
				// Box positions are validated before the base calculation reads them.
				paragraph.ValidateBoxPositions();
				return base.CalculateParagraphWidths(paragraph, isSingleParagraph);
			}
			return Tables.Native.WidthsContentInfo.Empty;
		}
		protected override Tables.Native.WidthsContentInfo CalculateParagraphHeights(Paragraph paragraph, bool isLastParagraphInCell) {
			if (paragraph.BoxCollection.IsValid) {
				paragraph.ValidateBoxPositions();
				return base.CalculateParagraphHeights(paragraph, isLastParagraphInCell);
			}
			return Tables.Native.WidthsContentInfo.Empty;
		}
		protected internal override Tables.Native.WidthsContentInfo CalculateCellContentWidthsCore(TableCell cell, bool simpleView) {
			Tables.Native.WidthsContentInfo result = base.CalculateCellContentWidthsCore(cell, simpleView);
			// True when the cell has a fixed positive width in model units; such a cell keeps even
			// an empty result.
			bool isEmptyMaxMinWidth = cell.PreferredWidth.Type == WidthUnitType.ModelUnits && cell.PreferredWidth.Value > 0;
			if (result != Tables.Native.WidthsContentInfo.Empty | isEmptyMaxMinWidth)
				return result;
			// Example: the 120-twip default converted to layout units and multiplied by a
			// ColumnSpan of 2, used as both minimum and maximum.
			int emptyMinMaxWidth = Converter.ToLayoutUnits(defaultPreferredWidthInTwips) * cell.ColumnSpan;
			return new Tables.Native.WidthsContentInfo(emptyMinMaxWidth, emptyMinMaxWidth);
		}
		public override bool CanUseCachedTableLayoutInfo(TableLayoutInfo tableLayoutInfo) {
			return false;
		}
		public override TableLayoutInfo CreateTableLayoutInfo(Tables.Native.TableGrid tableGrid, int maxTableWidth, bool simpleView) {
			return null;
		}
	}
	#endregion
	#region JoinTableWidthsCalculator
	public class JoinTableWidthsCalculator : SimpleTableWidthsCalculator {
		public JoinTableWidthsCalculator(DocumentModelUnitToLayoutUnitConverter converter)
			: base(converter) {
		}
		/// <summary>
		/// Returns the content width as is; the indents and spacing passed in are not added.
		/// </summary>
		protected override int GetMaxWidth(Tables.Native.WidthsContentInfo contentWidths, int leftIndent, int rightIndent, int spacing) {
			return contentWidths.MaxWidth;
		}
		protected override int GetMinWidth(Tables.Native.WidthsContentInfo contentWidths, int leftIndent, int rightIndent, int spacing) {
			return contentWidths.MinWidth;
		}
	}
	#endregion
}
