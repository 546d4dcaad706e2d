/*
 * A text box covering a range of document positions that is measured as a single piece. The
 * constructor copies another box's range, bidi level, analyzer run index and bounds, and AddBox
 * can widen that range to cover more boxes. Measure then sets Bounds from the measured size of the
 * range's plain text. Bold or italic do not affect that size, because measuring uses a regular,
 * upright variant of the run's font.
 */
namespace CYMENEX.IxriVik.Layout {
	using CYMENEX.Office.Drawing;
	using CYMENEX.Office.Layout;
	using CYMENEX.IxriVik.Layout.Engine;
	using CYMENEX.IxriVik.Model;
	using Point = System.Drawing.Point;
	using Rectangle = System.Drawing.Rectangle;
	using Size = System.Drawing.Size;
	public class ComplexTextBox : TextBox {
		public ComplexTextBox(TextBox rtlBox) {
			this.StartPos = rtlBox.StartPos;
			this.EndPos = rtlBox.EndPos;
			this.BidiLevel = rtlBox.BidiLevel;
			this.AnalyzerRunIndex = rtlBox.AnalyzerRunIndex;
			this.Bounds = rtlBox.Bounds;
		}
		public override string GetText(PieceTable table) {
			return table.GetPlainText2(StartPos, EndPos, false);
		}
		public virtual string GetPlainText(PieceTable pieceTable) {
			return pieceTable.GetPlainText2(StartPos, EndPos, false);
		}
		public virtual AdvancedCharacterMeasuringOptions GetAdvancedCharacterMeasuringOptions(PieceTable pieceTable) {
			IRunVisual run = GetRun(pieceTable);
			return run.GetAdvancedCharacterMeasuringOptions();
		}
		public virtual void Measure(PieceTable pieceTable, BoxMeasurer measurer) {
			string text = GetPlainText(pieceTable);
			FontInfo info = GetFontInfo(pieceTable);
			bool bold = info.Bold;
			// Bold or italic fonts are swapped for the cached font with the same family,
			// strikeout, underline and rotation but with bold and italic cleared. The size is
			// passed to the index lookup doubled.
			if (info.Italic || bold)
				info = pieceTable.DocumentModel.FontCache[pieceTable.DocumentModel.FontCache.CalcNormalFontIndex(info.FontFamilyName, (int)(info.Size * 2), false, false, info.Strikeout, info.Underline, info.TextRotation)];
			using (TextViewInfo result = measurer.CreateTextViewInfo(null, text, info, GetAdvancedCharacterMeasuringOptions(pieceTable))) {
				Size boxSize = result.Size;
				// Bounds are placed at the origin, so only the measured size carries information
				// here.
				Bounds = new Rectangle(Point.Empty, boxSize);
			}
		}
		public void AddBox(TextBox box) {
			// Only ever widens the range. For example, a 5–9 range merged with a 3–7 box becomes
			// 3–9.
			if (StartPos > box.StartPos)
				StartPos = box.StartPos;
			if (EndPos < box.EndPos)
				EndPos = box.EndPos;
		}
	}
}
