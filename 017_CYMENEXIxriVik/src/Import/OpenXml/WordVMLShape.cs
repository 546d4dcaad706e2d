/*
 * Holds a VML shape read from a WordprocessingML document, adding horizontal-rule settings, text
 * and font details, and watermark detection by shape identifier.
 */
using System;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.OpenXml {

	public class WordVMLShape : CYMENEX.Office.Import.OpenXml.OfficeVmlShape {
		public WordVMLShape(DocumentModel documentModel)
			: base(documentModel) {
		}
		public bool IsHr { get; set; }
		public int HrPct { get; set; }
		public int HrAlign { get; set; }
		public bool HrNoShade { get; set; }
		public bool HrStd { get; set; }
		public string Text { get; set; }
		public string FontName { get; set; }
		public int FontSize { get; set; }
		public bool IsWatermark {
			get {
				if (string.IsNullOrEmpty(Id)) return false;
				// The ordinal prefix match is case-sensitive, so an Id such as
				// "wordpicturewatermark1" is not treated as a watermark.
				return Id.StartsWith("WordPictureWatermark", StringComparison.Ordinal) || Id.StartsWith("PowerPlusWaterMarkObject", StringComparison.Ordinal);
			}
		}
	}
}
