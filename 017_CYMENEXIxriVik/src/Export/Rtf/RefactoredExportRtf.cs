/*
 * Finds and caches the RTF charset for each font index, then uses that cached charset to choose a
 * text encoding for a font name. RegisterFontCharset fills the helper's FontCharsetTable and
 * measures a font only when its index is missing. The calculator only reads that table, so it can
 * use a charset only for indices that are already registered.
 */
#region Using Directives

using System.Text;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Export.Rtf;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Model;

#endregion

namespace CYMENEX.IxriVik.Export.Rtf {
	public static class IRtfExportHelperExtensions {
		public static int RegisterFontCharset(this IRtfExportHelper helper, DocumentModel documentModel, string fontName, int fontNameIndex) {
			int charset;
			if(!helper.FontCharsetTable.TryGetValue(fontNameIndex, out charset)) {
				// The FontInfo is built at the fallback double font size, and it is disposed once
				// its charset has been stored.
				using(FontInfo fontInfo = documentModel.FontCache.CreateFontInfo(fontName, documentModel.FallbackCharacterProperties.DoubleFontSize, false, false, false, false)) {
					helper.FontCharsetTable.Add(fontNameIndex, fontInfo.Charset);
					return fontInfo.Charset;
				}
			} else
				return charset;
		}
	}

	public class RtfFontNameEncodingCalculator : RtfFontNameEncodingCalculatorBase {
		readonly RtfExportHelper rtfExportHelper;

		public RtfFontNameEncodingCalculator(RtfExportHelper rtfExportHelper) {
			this.rtfExportHelper = rtfExportHelper;
		}

		protected override bool TryToUseFontCharset(string fontName, int fontIndex, out Encoding encoding) {
			encoding = null;
			int charset;
			if(rtfExportHelper.FontCharsetTable.TryGetValue(fontIndex, out charset)) {
				int codePage = DXEncoding.CodePageFromCharset(charset);
				// If getting the encoding throws, the exception is swallowed, so the method falls
				// through and returns false instead of throwing.
				try {
					encoding = DXEncoding.GetEncodingFromCodePage(codePage);
					if(CanBeLosslesslyEncoded(fontName, encoding))
						return true;
				} catch {
				}
			}
			return false;
		}
	}
}
