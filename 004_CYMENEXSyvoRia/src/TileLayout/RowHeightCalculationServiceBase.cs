/*
 * Converts document-model row heights into layout units and works out row height info from fonts.
 * Each height query reads the model's row height calculator, truncates the result to an integer
 * and passes it through the subclass's ModelToLayout. Font queries first swap theme fonts for
 * their actual typeface. They then try GDI font metrics when the grid font cache is GDI or GDI+
 * based, passing those to the subclass's metrics conversion. Otherwise they fall back to cached
 * font info, whose line spacing is padded by two grid borders.
 */
using CYMENEX.Export.Xl;
using CYMENEX.Office.Drawing;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.TileLayout {
	public abstract class RowHeightCalculationServiceBase : IRowHeightCalculationService {
		protected abstract ILayoutUnitManager LayoutUnitManager { get; }
		protected RowHeightCalculationServiceBase(DocumentModel documentModel) {
			this.DocumentModel = documentModel;
		}
		protected DocumentModel DocumentModel { get; }
		public int GetHeadingsLayoutHeight() {
			return ModelToLayout(DocumentModel.RowHeightCalculator.NormalStyleModelHeight.GetHeightNoBorders(DocumentModel));
		}
		public int GetLayoutHeight(Worksheet sheet) {
			// The float height is truncated, not rounded, before conversion, so 15.75 becomes 15.
			int modelHeightF = (int)DocumentModel.RowHeightCalculator.GetRowHeightF(sheet);
			return ModelToLayout(modelHeightF);
		}
		public int GetLayoutHeight(Worksheet sheet, int rowIndex) {
			int modelHeightF = (int)DocumentModel.RowHeightCalculator.GetRowHeightF(sheet, rowIndex);
			return ModelToLayout(modelHeightF);
		}
		public int GetLayoutHeight(Row row) {
			int modelHeightF = (int)DocumentModel.RowHeightCalculator.GetRowHeightF(row);
			return ModelToLayout(modelHeightF);
		}
		public RowHeightInfo CalculateFontHeight(RunFontInfo font) {
			font = GetActualRunFontInfo(font);
			FontCache cache = LayoutUnitManager.GridFontCache;
			RowHeightInfo? heightInfo = CalculateFontHeightFromFontMetrics(cache, font.Name, font.Size, font.Italic, font.Bold,
				font.StrikeThrough, font.Underline, font.Script, (int)LayoutUnitManager.GridDpi);
			if (heightInfo != null)
				return heightInfo.Value;
			// Fallback when no GDI metrics were produced: the cached font info at this font's
			// index supplies the height.
			int fontInfoIndex = font.GetFontInfoIndexCore(DocumentModel, cache);
			FontInfo fontInfo = cache[fontInfoIndex];
			return CalculateFontHeightFromFontInfo(fontInfo);
		}
		public RowHeightInfo CalculateFontHeight(IFontInfoKey font, FontInfo fontInfo) {
			RowHeightInfo? heightInfo = CalculateFontHeightFromFontMetrics(LayoutUnitManager.GridFontCache, font.Name, font.Size, font.Italic, font.Bold,
				font.StrikeThrough, font.Underline, font.Script, (int) LayoutUnitManager.GridDpi);
			if (heightInfo != null)
				return heightInfo.Value;
			return CalculateFontHeightFromFontInfo(fontInfo);
		}
		RowHeightInfo? CalculateFontHeightFromFontMetrics(FontCache cache, string fontName, double fontSize, bool italic, bool bold, bool strikeThrough,
			XlUnderlineType underlineMode, XlScriptType scriptMode, int dpiY) {
			// Only GDI and GDI+ caches use GDI metrics; any other cache type, or a null metrics
			// result, returns null so the caller falls back to font info.
			if (cache.FontCacheType == FontCacheType.Gdiplus || cache.FontCacheType == FontCacheType.Gdi) {
				var fontMetrics = GDIHeightCalculator.GetFontHeightMetrics(fontName, fontSize, italic, bold, strikeThrough,
					underlineMode, scriptMode, dpiY);
				if (fontMetrics != null)
					return CalculateFontHeight(fontMetrics);
			}
			return null;
		}
		RowHeightInfo CalculateFontHeightFromFontInfo(FontInfo fontInfo) {
			// Adds one grid border above and one below the line: line spacing 17 with border size
			// 1 gives 19, and the ascent passes through unchanged.
			return new RowHeightInfo(fontInfo.LineSpacing + 2 * LayoutUnitManager.GridBorderSize, fontInfo.AscentAndFree);
		}

		protected abstract RowHeightInfo CalculateFontHeight(FontHeightMetrics metrics);
		public abstract int ModelToLayout(int model);

		RunFontInfo GetActualRunFontInfo(RunFontInfo runFontInfo) {
			// Theme-scheme fonts are cloned before the typeface for the document culture is set,
			// so the caller's font object is left unchanged.
			if(runFontInfo.SchemeStyle != XlFontSchemeStyles.None) {
				runFontInfo = runFontInfo.Clone();
				runFontInfo.Name = DocumentModel.OfficeTheme.FontScheme.GetTypeface(runFontInfo.SchemeStyle, DocumentModel.Culture);
			}
			return runFontInfo;
		}
	}
}
