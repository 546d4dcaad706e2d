/*
 * Per-layout caches used while laying out printed pages: display caches for fonts, fills and
 * formats, a border thickness table, and measured digit widths and paddings. Each display cache
 * gets its Empty entry as its first item, both at construction and again after Clear. That way the
 * first slot of each always holds the default value.
 */
using System.Collections.Generic;
using CYMENEX.Export.Xl;
namespace CYMENEX.SyvoRia.PrintLayoutEngine
{
	public class DocumentLayoutCache
	{
		readonly DisplayFormatCache<CachedDisplayFont> fontCache;
		readonly DisplayFormatCache<CachedDisplayFill> fillCache;
		readonly DisplayFormatCache<CachedDisplayFormat> formatCache;
		readonly Dictionary<XlBorderLineStyle, int> lineThicknessCache;
		public DocumentLayoutCache()
		{
			fontCache = new DisplayFormatCache<CachedDisplayFont>();
			fontCache.AddItem(CachedDisplayFont.Empty);
			fillCache = new DisplayFormatCache<CachedDisplayFill>();
			fillCache.AddItem(CachedDisplayFill.Empty);
			formatCache = new DisplayFormatCache<CachedDisplayFormat>();
			formatCache.AddItem(CachedDisplayFormat.Empty);
			// Left empty here; DocumentLayout fills it when it builds the cache.
			lineThicknessCache = new Dictionary<XlBorderLineStyle, int>();
		}
		public DisplayFormatCache<CachedDisplayFont> FontCache { get { return fontCache; } }
		public DisplayFormatCache<CachedDisplayFill> FillCache { get { return fillCache; } }
		public DisplayFormatCache<CachedDisplayFormat> FormatCache { get { return formatCache; } }
		public Dictionary<XlBorderLineStyle, int> LineThicknessCache { get { return lineThicknessCache; } }
		/// <summary>
		/// Set by DocumentLayout from the column-width service: MaxDigitWidth in layout units,
		/// MaxDigitWidthInPixels in pixels.
		/// </summary>
		public float MaxDigitWidth { get; set; }
		public float MaxDigitWidthInPixels { get; set; }
		/// <summary>
		/// Set by DocumentLayout; FourPixelsPadding is kept at twice TwoPixelsPadding.
		/// </summary>
		public int TwoPixelsPadding { get; set; }
		public int FourPixelsPadding { get; set; }
		/// <summary>
		/// Only the display caches are emptied and re-seeded with their Empty entries. Border thicknesses, digit widths and paddings are left as they are.
		/// </summary>
		public void Clear()
		{
			fontCache.Clear();
			fontCache.AddItem(CachedDisplayFont.Empty);
			fillCache.Clear();
			fillCache.AddItem(CachedDisplayFill.Empty);
			formatCache.Clear();
			formatCache.AddItem(CachedDisplayFormat.Empty);
		}
	}
}
