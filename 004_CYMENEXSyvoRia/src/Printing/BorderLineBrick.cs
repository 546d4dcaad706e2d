/*
 * Two brick types draw patterned spreadsheet border lines. One is tagged as a horizontal border
 * and the other as a vertical border, and each is tied to its own exporter through the
 * BrickExporter attribute. They find their dash pattern the same way, so they differ only in brick
 * type string and exporter.
 */
using CYMENEX.Export.Xl;
using CYMENEX.Office.Layout;
using CYMENEX.Office.Model;
using CYMENEX.Office.Printing;
using CYMENEX.XtraPrinting.BrickExporters;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Printing {
	#region BorderLineBrick
	[BrickExporter(typeof(BorderLineBrickExporter))]
	public class BorderLineBrick : PatternLineBrick<XlBorderLineStyle> {
		public BorderLineBrick(DocumentLayoutUnitConverter unitConverter) : base(unitConverter) {
		}
		public override string BrickType { get { return "SpreadsheetHorizontalBorder"; } }
		protected override PatternLine<XlBorderLineStyle> GetPatternLine() {
			// The pattern is looked up in the model's default border line repository by the
			// inherited PatternLineType.
			return DocumentModel.DefaultBorderLineRepository.GetPatternLineByType(PatternLineType);
		}
	}
	#endregion
	#region VerticalBorderLineBrick
	[BrickExporter(typeof(VerticalBorderLineBrickExporter))]
	public class VerticalBorderLineBrick : PatternLineBrick<XlBorderLineStyle> {
		public VerticalBorderLineBrick(DocumentLayoutUnitConverter unitConverter) : base(unitConverter) {
		}
		public override string BrickType { get { return "SpreadsheetVerticalBorder"; } }
		protected override PatternLine<XlBorderLineStyle> GetPatternLine() {
			return DocumentModel.DefaultBorderLineRepository.GetPatternLineByType(PatternLineType);
		}
	}
	#endregion
}
