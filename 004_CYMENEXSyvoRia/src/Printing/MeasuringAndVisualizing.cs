/*
 * Adapts spreadsheet text measuring and drawing to the GDI and DX drawing back ends.
 * SpreadsheetGdiMeasurer measures text through a font cache. When wrapping is allowed and the text
 * reaches the given width, it lays the text out into lines with a SpreadsheetTextFormatter and
 * reports the widest line and the combined height. SpreadsheetGdiGraphicsModifier draws multi-line
 * text one line at a time with wrapping off and places the whole block by its line alignment.
 * SpreadsheetDXDrawingMeasurer and SpreadsheetWordFormatter adjust the width and height limits
 * used by their base classes.
 */
using System;
using System.Text;
using System.Drawing.Printing;
using System.Drawing;
using CYMENEX.Office.Layout;
using CYMENEX.Office.Printing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using CYMENEX.XtraPrinting;
using CYMENEX.XtraPrinting.Native;
using CYMENEX.Office.Native.Spreadsheet;
using CYMENEX.SyvoRia.Drawing;
using CYMENEX.Drawing;
using CYMENEX.Drawing.TextFormatter.Internal;
using CYMENEX.Drawing.TextFormatter;
using CYMENEX.Office.Drawing;
using CYMENEX.Office;
using CYMENEX.Drawing.Internal;
using CYMENEX.Office.Utils;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Printing {
	#region SpreadsheetGdiMeasurer
	public class SpreadsheetGdiMeasurer : GdiMeasurer {
		readonly InnerSpreadsheetGdiMeasurer innerMeasurer;
		PureGdiFontCacheManager cacheManager;
		FontCache fontCache;
		/// <summary>
		/// When set, measured sizes are converted from twips to document units, and callers must
		/// then pass widths in document units.
		/// </summary>
		readonly bool convertTwipsToDocuments;
		public SpreadsheetGdiMeasurer(DocumentLayoutUnitConverter unitConverter, bool allowCjkCorrection, bool useSystemFontQuality) : this(unitConverter, allowCjkCorrection, useSystemFontQuality, false) {
		}
		public SpreadsheetGdiMeasurer(DocumentLayoutUnitConverter unitConverter, bool allowCjkCorrection, bool useSystemFontQuality, bool convertTwipsToDocuments) : base(unitConverter) {
			this.cacheManager = new PureGdiFontCacheManager(unitConverter, allowCjkCorrection, useSystemFontQuality);
			this.fontCache = cacheManager.CreateFontCache();
			this.convertTwipsToDocuments = convertTwipsToDocuments;
			// The inner measurer shares this font cache, so wrapped lines use the same font
			// entries as the single-line measurement.
			this.innerMeasurer = new InnerSpreadsheetGdiMeasurer(unitConverter, this.fontCache, this.convertTwipsToDocuments);
		}
		/// <summary>
		/// Releasing the cache and nulling both fields makes a second Dispose skip the release.
		/// </summary>
		public override void Dispose() {
			innerMeasurer?.Dispose();
			if (this.fontCache != null) {
				cacheManager?.ReleaseFontCache(this.fontCache);
				this.cacheManager = null;
				this.fontCache = null;
			}
			base.Dispose();
		}
		public override SizeF MeasureString(string text, DXFont font, SizeF size, DXStringFormat stringFormat, DXGraphicsUnit pageUnit) {
			// The size is doubled before rounding, so a 10.5 font is looked up with size 21.
			double fontSize = font.Size * 2;
			int fontIndex = fontCache.CalcFontIndex(font.Name, (int)Math.Round(fontSize), font.Bold, font.Italic, CharacterFormattingScript.Normal, font.Strikeout, font.Underline, 0);
			FontInfo fontInfo = (FontInfo)fontCache[fontIndex];
			SizeF textSize = (SizeF)fontCache.Measurer.MeasureString(text, fontInfo);
			// The conversion happens before the width test below, so both sides of that comparison
			// are in the same units.
			if (convertTwipsToDocuments)
				textSize = new SizeF(Units.TwipsToDocumentsF(textSize.Width), Units.TwipsToDocumentsF(textSize.Height));
			// A null format or the NoWrap flag keeps the single-line size. A positive width is
			// also required. For example, text 120 wide in a width of 100 is wrapped, but text 80
			// wide is returned unchanged.
			if (stringFormat != null && ((stringFormat.FormatFlags & DXStringFormatFlags.NoWrap) == 0) && (size.Width > 0 && textSize.Width >= size.Width)) {
				// The inner measurer must know the font index before the formatter measures with
				// it.
				innerMeasurer.SetFontIndex(fontIndex);
				using (SpreadsheetTextFormatter textFormatter = new SpreadsheetTextFormatter(pageUnit, innerMeasurer, fontIndex)) {
					string[] lines = textFormatter.FormatMultilineText(text, font, size.Width, size.Height, stringFormat);
					// Height comes from the line count. Width is the widest individually measured
					// line.
					float textHeight = TextFormatter.CalculateHeightOfLines(font, lines.Length, pageUnit);
					float width = 0;
					foreach (string line in lines) {
						SizeF lineSize = (SizeF)fontCache.Measurer.MeasureString(line, fontInfo);
						width = Math.Max(width, lineSize.Width);
					}
					textSize = new SizeF(width, textHeight);
				}
			}
			return textSize;
		}
	}
	#endregion
	#region SpreadsheetGdiGraphicsModifier
	public class SpreadsheetGdiGraphicsModifier : GdiGraphicsModifier {
		public SpreadsheetGdiGraphicsModifier(DocumentLayoutUnitConverter unitConverter, bool useGlyphs)
			: base(unitConverter) {
			// Glyph drawing and glyph-free clip bounds are switched off only when glyphs are not
			// wanted. Otherwise the base settings stay.
			if (!useGlyphs) {
				this.UseGlyphs = false;
				this.UseClipBoundsWithoutGlyphs = false;
			}
		}
		public override void DrawString(Graphics gr, string text, Font font, Brush brush, RectangleF bounds, StringFormat format) {
			bool nowrap = (format.FormatFlags & StringFormatFlags.NoWrap) != 0;
			if (nowrap)
				base.DrawString(gr, text, font, brush, bounds, format);
			else {
				// Text is split only on '\n'. NoWrap is forced on for each line and cleared in the
				// finally block, which restores the original state because this branch runs only
				// when the flag was off.
				string[] lines = text.Split('\n');
				format.FormatFlags |= StringFormatFlags.NoWrap;
				try {
					int linesCount = lines.Length;
					if (linesCount == 1)
						base.DrawString(gr, text, font, brush, bounds, format);
					else {
						float textHeight = TextFormatter.CalculateHeightOfLines(font.ToDXFont(), linesCount, gr.PageUnit);
						float lineSpacing = FontHelper.GetLineSpacing(font);
						// Line spacing is converted from the font's unit to the page unit so the
						// per-line offsets match the bounds.
						float lineHeight = GraphicsUnitConverter.Convert(lineSpacing, font.Unit, gr.PageUnit);
						StringAlignment lineAlignment = format.LineAlignment;
						try {
							float dy = 0;
							// For example, with bounds 100 high and text 40 high, Center shifts
							// the block down by 30 and Far by 60.
							if (format.LineAlignment == StringAlignment.Center)
								dy = (bounds.Height - textHeight) / 2;
							else if (format.LineAlignment == StringAlignment.Far)
								dy = bounds.Height - textHeight;
							// Alignment is already applied through dy, so each line is drawn at
							// the top of the shifted bounds. The original value is restored
							// afterwards.
							format.LineAlignment = StringAlignment.Near;
							bounds.Offset(0, dy);
							foreach (string line in lines) {
								base.DrawString(gr, line, font, brush, bounds, format);
								bounds.Offset(0, lineHeight);
							}
						}
						finally {
							format.LineAlignment = lineAlignment;
						}
					}
				}
				finally {
					format.FormatFlags &= ~StringFormatFlags.NoWrap;
				}
			}
		}
		protected override IntPtr GetFontHandle(Font font, DocumentLayoutUnitConverter unitConverter) {
			return WindowsPlatformFontInfo.CreateGdiFont(font, unitConverter, false);
		}
	}
	#endregion
	#region SpreadsheetDXDrawingMeasurer
	public class SpreadsheetDXDrawingMeasurer : DXDrawingMeasurer {
		public override SizeF MeasureString(string text, DXFont font, SizeF size, DXStringFormat stringFormat, DXGraphicsUnit pageUnit) {
			// A non-positive width with wrapping allowed is replaced by 999999, so the base
			// measurement gets a positive width.
			if (size.Width <= 0 && stringFormat != null && ((stringFormat.FormatFlags & DXStringFormatFlags.NoWrap) == 0))
				size = new SizeF(999999, size.Height);
			return base.MeasureString(text, font, size, stringFormat, pageUnit);
		}
	}
	#endregion
	#region SpreadsheetWordFormatter
	public class SpreadsheetWordFormatter : WordFormatter {
		public SpreadsheetWordFormatter(float width, float height, DXFont font, DXStringFormat stringFormat, DXGraphicsUnit pageUnit, IMeasurer measurer, int additionalLineCount)
			: base(width, height, font, stringFormat, pageUnit, measurer, additionalLineCount) { }
		public bool DoNotLinesCheckHeight { get; set; }
		/// <summary>
		/// When DoNotLinesCheckHeight is set, no line count counts as exceeding the height.
		/// </summary>
		protected internal override bool LinesOutOfHeight(int lineCount) {
			if (DoNotLinesCheckHeight)
				return false;
			return base.LinesOutOfHeight(lineCount);
		}
	}
	#endregion
}
