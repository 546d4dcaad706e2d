/*
 * Turns a model display format into a cached format record, registers it in the layout's format
 * cache and returns the index that cache gives back. Fill and font are added to their own caches
 * first, so the record holds their indexes. Alignment and painted conditional formatting info are
 * copied field by field into new objects inside the record.
 */
namespace CYMENEX.SyvoRia.PrintLayoutEngine {
	#region CachedDisplayFormatBuilder
	public static class CachedDisplayFormatBuilder {
		/// <summary>
		/// Each call builds new cached objects and adds them. Whether equal formats end up sharing
		/// one index depends on the caches' AddItem.
		/// </summary>
		public static int GetCachedFormatIndex(SyvoRia.Model.DisplayFormat format, DocumentLayoutCache cache) {
			CachedDisplayFormat cachedDisplayFormat = CreateFormat(format, cache);
			return cache.FormatCache.AddItem(cachedDisplayFormat);
		}
		private static CachedDisplayFormat CreateFormat(SyvoRia.Model.DisplayFormat format, DocumentLayoutCache cache) {
			CachedDisplayFormat result = new CachedDisplayFormat();
			result.FillIndex = GetFillIndex(format.Fill, cache.FillCache);
			result.FontIndex= GetFontIndex(format.Font, cache.FontCache);
			result.Alignment = GetAlignment(format.Alignment);
			result.PaintedCFInfo = GetPaintedCFInfo(format.PaintedCFInfo);
			return result;
		}
		/// <summary>
		/// Copies each font property into a new cached font and returns the index that the font
		/// cache reports for it.
		/// </summary>
		private static int GetFontIndex(SyvoRia.Model.DisplayFont font, DisplayFormatCache<CachedDisplayFont> fontCache) {
			CachedDisplayFont cachedFont = new CachedDisplayFont();
			cachedFont.PackedValues = font.PackedValues;
			cachedFont.Color = font.Color;
			cachedFont.Name = font.Name;
			cachedFont.Size = font.Size;
			cachedFont.TextRotation = font.TextRotation;
			cachedFont.ApplyCFFontColor = font.ApplyCFFontColor;
			return fontCache.AddItem(cachedFont);
		}
		/// <summary>
		/// A gradient fill is cached by its owner format cache index and its differential flag, and
		/// the pattern fill is then never read. An empty pattern fill returns index 0 without
		/// adding anything to the fill cache.
		/// </summary>
		private static int GetFillIndex(SyvoRia.Model.DisplayFill fill, DisplayFormatCache<CachedDisplayFill> fillCache) {
			if (fill.GradientFill != null) {
				CachedDisplayFill cachedFill = new CachedDisplayFill();
				cachedFill.GradientFillIndex = fill.GradientFill.OwnerFormatCacheIndex;
				cachedFill.IsDifferential = fill.GradientFill.IsDifferential;
				return fillCache.AddItem(cachedFill);
			}
			SyvoRia.Model.DisplayPatternFill patternFill = fill.PatternFill;
			if (patternFill.IsEmpty)
				return 0;
			CachedDisplayFill cachedPatternFill = new CachedDisplayFill();
			cachedPatternFill.PatternType = patternFill.PatternType;
			cachedPatternFill.ForeColor = patternFill.ForeColor;
			cachedPatternFill.BackColor = patternFill.BackColor;
			return fillCache.AddItem(cachedPatternFill);
		}
		private static CachedDisplayAlignment GetAlignment(SyvoRia.Model.DisplayAlignment alignment) {
			CachedDisplayAlignment result = new CachedDisplayAlignment();
			result.PackedValues = alignment.PackedValues;
			result.TextRotation = alignment.TextRotation;
			return result;
		}
		private static CachedPaintedConditionalFormattingsInfo GetPaintedCFInfo(SyvoRia.Model.PaintedConditionalFormattingsInfo paintedCFInfo) {
			CachedPaintedConditionalFormattingsInfo result = new CachedPaintedConditionalFormattingsInfo();
			result.DataBarIndex = paintedCFInfo.DataBarIndex;
			result.IconSetIndex = paintedCFInfo.IconSetIndex;
			result.ShowValues = paintedCFInfo.ShowValues;
			return result;
		}
	}
	#endregion
}
