/*
 * A right-to-left complex text box that can stretch by inserting tatweel characters at a kashida
 * position. Measure finds the best kashida position and measures the text with a regular-face
 * font, widening it by 5% for bold, and stores that width as the minimum. If a position was found,
 * Measure also measures one tatweel. GetText then pads the text with as many tatweels as fit into
 * the width beyond that minimum. Measure must therefore run before GetText, and Bounds may be
 * widened in between.
 */
namespace CYMENEX.IxriVik.Layout {
	using System.Collections.Generic;
	using System.Drawing;
	using CYMENEX.Office.Drawing;
	using CYMENEX.Office.Layout;
	using CYMENEX.IxriVik.Layout.Engine;
	using CYMENEX.IxriVik.Model;
	using CYMENEX.IxriVik.Unicode;

	public class RtlComplexTextBox : ComplexTextBox, IKashidaSpaceBox {
		private readonly List<int> clusters = new List<int>();
		/// <summary>
		/// The value is -1 until Measure runs, and any value of zero or less turns kashida
		/// insertion off.
		/// </summary>
		private int kashidaPosition = -1;
		private int kashidaLength = 0;
		private int tatWeelWidth = 0;
		private static readonly char tatWeel = 'ـ'; // U+0640
		private int minWidth = 0;

		public override bool IsPunctuation { get { return false; } }

		public override bool IsRtl { get { return true; } }

		public List<int> Clusters {
			get {
				return clusters;
			}
		}

		int IKashidaSpaceBox.MinWidth {
			get {
				return minWidth;
			}
		}

		bool IKashidaSpaceBox.CanGrow {
			get {
				// Position 0 counts as having no stretch point, the same as -1.
				return kashidaPosition > 0;
			}
		}

		public int KashidaPosition {
			get {
				return kashidaPosition;
			}
		}

		public int KashidaLength {
			// Updated only as a side effect of GetTextWithKashida, not by Measure.
			get {
				return kashidaLength;
			}
		}

		public RtlComplexTextBox(RtlTextBox rtlBox) : base(rtlBox) { }

		public override string GetText(PieceTable table) {
			string text = table.GetPlainText2(StartPos, EndPos, false);
			if(kashidaPosition > 0) {
				return GetTextWithKashida(text);
			}
			return text;
		}

		public override string GetPlainText(PieceTable pieceTable) {
			return pieceTable.GetPlainText2(StartPos, EndPos, false);
		}

		public string GetTextWithKashida(string text) {
			if(tatWeelWidth > 0) {
				// With a width of 130, a minimum of 100 and a tatweel width of 8, (130-100)/8
				// gives 3 tatweels, and integer division drops the remainder.
				kashidaLength = (Bounds.Width - minWidth) / tatWeelWidth;
				// A width at or below the minimum gives a length of zero or less, and the text is
				// returned unchanged.
				if(kashidaLength > 0)
					return text.Substring(0, kashidaPosition) + new string(tatWeel, kashidaLength) + text.Substring(kashidaPosition);
			}
			return text;
		}

		public override void Measure(PieceTable pieceTable, BoxMeasurer measurer) {
			string text = GetPlainText(pieceTable);
			kashidaPosition = KashidaExt.GetBestPosition(Kashida.Analyze(text));
			FontInfo fi = GetFontInfo(pieceTable);
			AdvancedCharacterMeasuringOptions options = GetAdvancedCharacterMeasuringOptions(pieceTable);
			bool isBold = fi.Bold;
			// Bold or italic text is measured with the regular face of the same family, and the
			// size is passed doubled to the font cache.
			if(fi.Italic | isBold) {
				fi = pieceTable.DocumentModel.FontCache[pieceTable.DocumentModel.FontCache.CalcNormalFontIndex(fi.FontFamilyName, (int)(fi.Size * 2), false, false,
						fi.Strikeout, fi.Underline, fi.TextRotation)];
			}
			using(TextViewInfo info = measurer.CreateTextViewInfo(null, text, fi, options)) {
				Size size = info.Size;
				if(isBold)
					size.Width = (int)(size.Width * 1.05);
				Bounds = new Rectangle(Point.Empty, size);
				// The unstretched width becomes the floor for later kashida stretching.
				minWidth = Bounds.Width;
			}
			if(kashidaPosition > 0) {
				// The tatweel is measured with the same regular-face font and options as the text.
				using(TextViewInfo info = measurer.CreateTextViewInfo(null, "" + tatWeel, fi, options)) {
					tatWeelWidth = info.Size.Width;
				}
			}
		}

		public override bool CanMerge(Box box, PieceTable table) {
			RtlTextBox rtlEditBox = box as RtlTextBox;
			if(rtlEditBox == null)
				return false;
			// Only non-punctuation RTL text boxes with matching formatting merge, and the base
			// class's combining-character test is not applied.
			return !rtlEditBox.IsPunctuation && CanMergeByCharacterProperties(box, table);
		}
	}
}
