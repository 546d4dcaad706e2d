/*
 * Specialises the shared paragraph width calculation for table layout. Before the base class
 * computes paragraph widths or heights, the paragraph's boxes are ensured with the BoxMeasurer
 * given at construction. Any cached TableLayoutInfo is accepted, and a new one is built directly
 * from the grid, maximum table width and view flag.
 */
#region Using Directives

using CYMENEX.Utils;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.IxriVik.Model;

#endregion

namespace CYMENEX.IxriVik.Tables.Native {
	#region TableWidthsCalculatorBase (abstract class)
	public abstract class TableWidthsCalculatorBase : ParagraphWidthCalculatorBase {
		protected TableWidthsCalculatorBase(CYMENEX.Office.DocumentModelUnitToLayoutUnitConverter converter)
			: base(converter) {
		}

		public abstract bool CanUseCachedTableLayoutInfo(TableLayoutInfo tableLayoutInfo);
		public abstract TableLayoutInfo CreateTableLayoutInfo(TableGrid tableGrid, int maxTableWidth, bool simpleView);
	}
	#endregion

	#region TableWidthsCalculator
	public class TableWidthsCalculator : TableWidthsCalculatorBase {
		readonly PieceTable pieceTable;
		readonly BoxMeasurer measurer;
		/// <summary>
		/// The layout unit converter is taken from the piece table's document model; the guards
		/// then require both arguments to be non-null.
		/// </summary>
		public TableWidthsCalculator(PieceTable pieceTable, BoxMeasurer measurer)
			: base(pieceTable.DocumentModel.ToDocumentLayoutUnitConverter) {
			Guard.ArgumentNotNull(pieceTable, "pieceTable");
			Guard.ArgumentNotNull(measurer, "measurer");

			this.pieceTable = pieceTable;
			this.measurer = measurer;
		}
		/// <summary>
		/// The ensure step comes first so the base calculation works on boxes produced by this
		/// calculator's measurer; the heights override does the same.
		/// </summary>
		protected override WidthsContentInfo CalculateParagraphWidths(Paragraph paragraph, bool isSingleParagraph) {
			EnsureParagraphBoxes(paragraph, measurer);
			return base.CalculateParagraphWidths(paragraph, isSingleParagraph);
		}
		protected override WidthsContentInfo CalculateParagraphHeights(Paragraph paragraph, bool isLastParagraphInCell) {
			EnsureParagraphBoxes(paragraph, measurer);
			return base.CalculateParagraphHeights(paragraph, isLastParagraphInCell);
		}
		public override bool CanUseCachedTableLayoutInfo(TableLayoutInfo tableLayoutInfo) {
			return true;
		}
		public override TableLayoutInfo CreateTableLayoutInfo(TableGrid tableGrid, int maxTableWidth, bool simpleView) {
			return new TableLayoutInfo(tableGrid, maxTableWidth, simpleView);
		}
	}
	#endregion
}
