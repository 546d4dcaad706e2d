/*
 * Draws spreadsheet text through GDI and supplies the painters and drawing strategy used with it.
 * SpreadsheetGdiPainter hands each GDI text-out call to a SpreadsheetTextOutDraw that carries the
 * painter's font cache. That draw object measures character widths through the cache's measurer
 * when the measurer is a GdiFontInfoMeasurer, and gives zero width to characters the font's
 * character set lacks. Strings drawn through DrawString are filled as glyph outlines instead. The
 * header painter classes only forward the control to their base, and the GDI+ strategy builds a
 * GdiPlusPainter from a graphics-cache surface.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;
using CYMENEX.Office.Layout;
using CYMENEX.Drawing;
using CYMENEX.Drawing.Internal;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Utils;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Text;
using CYMENEX.SyvoRia.Model;
using ModelColor = CYMENEX.Office.Drawing.ModelColor;
using CYMENEX.Spreadsheet.Model;
using CYMENEX.Spreadsheet;
using StringFormat = CYMENEX.Drawing.DXStringFormat;
   
namespace CYMENEX.SyvoRia.Drawing {
	#region SpreadsheetGdiPainter
	/// <summary>
	/// GDI painter that sends the font cache down to every text-out draw it creates, so measurement
	/// can go through the cache.
	/// </summary>
	public class SpreadsheetGdiPainter : GdiPainter {
		public SpreadsheetGdiPainter(GraphicsCache cache, DocumentLayoutUnitConverter unitConverter, FontCache fontCache)
			: base(cache, unitConverter) {
			FontCache = fontCache;
		}
		/// <summary>
		/// Held only to pass on to SpreadsheetTextOutDraw; it may be null, and the draw object then
		/// falls back to base measurement.
		/// </summary>
		FontCache FontCache { get; set; }
		/// <summary>
		/// Returns the bounds unchanged, so any correction the base class would apply to the text
		/// rectangle is not applied here.
		/// </summary>
		protected override Rectangle CorrectTextDrawingBounds(FontInfo fontInfo, Rectangle textBounds) {
			return textBounds;
		}
		protected override OfficeTextOutDraw GetTextOutDraw(IntPtr hdc, string text, Rectangle bounds, StringFormat stringFormat, IWordBreakProvider wordBreakProvider, WindowsPlatformFontInfo gdiFontInfo) {
			// Clip bounds are empty and there is no highlight; the font cache is the one added
			// argument compared with the base call.
			return new SpreadsheetTextOutDraw(gdiFontInfo, hdc, text, bounds, Rectangle.Empty, stringFormat, null, wordBreakProvider, FontCache);
		}
		public override void DrawString(string text, DXBrush brush, Font font, float x, float y) {
			using (GraphicsPath path = new GraphicsPath(FillMode.Winding)) {
				// The em size is the font's point size converted to layout units by the painter's
				// converter.
				float emSize = LayoutUnitConverter.PointsToLayoutUnitsF(font.SizeInPoints);
				// The style is cast to int because GraphicsPath.AddString takes the style as an
				// integer; the Winding fill mode fills overlapping glyph contours instead of
				// leaving holes.
				path.AddString(text, font.FontFamily, (int)font.Style, emSize, new PointF(x, y), SystemDrawingConverter.CreateStringFormat(StringFormat));
				Graphics.FillPath(SystemDrawingConverter.CreateBrush(brush), path);
			}
		}
	}
	#endregion
	#region SpreadsheetTextOutDraw
	public class SpreadsheetTextOutDraw : OfficeTextOutDraw {
		FontCharacterSet sourceFontCharacterSet;
		bool prepareFontCharacterSet = false;
		public SpreadsheetTextOutDraw(WindowsPlatformFontInfo fontInfo, IntPtr hdc, string text, Rectangle drawBounds, Rectangle clipBounds, StringFormat format, TextHighLight highLight, IWordBreakProvider provider, FontCache fontCache)
			: base(fontInfo, hdc, text, drawBounds, clipBounds, format, highLight, provider, fontCache ) {
		}
		protected override bool WholeLinesOnly { get { return false; } }
		public override int[] GetCharactersWidth(IntPtr hdc) {
			System.Diagnostics.Debug.Assert(FontInfo is GdiFontInfo);
			// Uses the cache measurer only when it is a GdiFontInfoMeasurer; a null cache or any
			// other measurer type falls back to measuring with the device context.
			GdiFontInfoMeasurer gdiFontInfoMeasurer = FontCache == null ? null : FontCache.Measurer as GdiFontInfoMeasurer;
			if (gdiFontInfoMeasurer != null)
				return gdiFontInfoMeasurer.GetCharactersWidth(Text, FontInfo);
			else
				return base.GetCharactersWidth(hdc);
		}
		public override int GetCharABCWidths(int index) {
			// The character set is looked up once per instance; the flag is set even when the
			// lookup cannot run, so it is not retried and the set stays null.
			if (!prepareFontCharacterSet) {
				if (FontInfo != null && FontCache != null && FontCache.Measurer is GdiFontInfoMeasurer)
					this.sourceFontCharacterSet = FontCache.GetFontCharacterSet(FontInfo.FontDescription);
				prepareFontCharacterSet = true;
			}
			// A character missing from the font's set measures zero wide; with no set known, every
			// character is measured by the base class.
			if (sourceFontCharacterSet != null && !sourceFontCharacterSet.ContainsChar(Text[index]))
				return 0;
			return base.GetCharABCWidths(index);
		}
	}
	#endregion
	#region SpreadsheetHeaderFlatPainter
	/// <summary>
	/// These header painters add nothing to SpreadsheetHeaderPainter; they differ only by type.
	/// </summary>
	public class SpreadsheetHeaderFlatPainter : SpreadsheetHeaderPainter {
		public SpreadsheetHeaderFlatPainter(SpreadsheetControl control) : base(control) { }
	}
	#endregion
	#region SpreadsheetHeaderUltraFlatPainter
	public class SpreadsheetHeaderUltraFlatPainter : SpreadsheetHeaderPainter {
		public SpreadsheetHeaderUltraFlatPainter(SpreadsheetControl control) : base(control) { }
	}
	#endregion
	#region SpreadsheetHeaderStyle3DPainter
	public class SpreadsheetHeaderStyle3DPainter : SpreadsheetHeaderPainter {
		public SpreadsheetHeaderStyle3DPainter(SpreadsheetControl control) : base(control) { }
	}
	#endregion
	#region SpreadsheetHeaderOffice2003Painter
	public class SpreadsheetHeaderOffice2003Painter : SpreadsheetHeaderPainter {
		public SpreadsheetHeaderOffice2003Painter(SpreadsheetControl control) : base(control) { }
	}
	#endregion
	#region SpreadsheetHeaderWindowsXPPainter
	public class SpreadsheetHeaderWindowsXPPainter : SpreadsheetHeaderPainter {
		public SpreadsheetHeaderWindowsXPPainter(SpreadsheetControl control) : base(control) { }
	}
	#endregion
	#region GdiPlusMeasurementAndDrawingStrategy
	public class GdiPlusMeasurementAndDrawingStrategy : GdiPlusMeasurementAndDrawingStrategyBase {
		public GdiPlusMeasurementAndDrawingStrategy(DocumentModel documentModel)
			: base(documentModel) {
		}
		public override Painter CreateDocumentPainter(IDrawingSurface surface) {
			// The surface must be a GraphicsCacheDrawingSurface, or the cast throws
			// InvalidCastException; the painter uses the document model's layout unit converter.
			return new GdiPlusPainter(((GraphicsCacheDrawingSurface)surface).Cache, this.DocumentModel.LayoutUnitConverter);
		}
	}
	#endregion
}
