/*
 * Keeps one printer font cache for the manager's lifetime. CreateFontCache builds the cache on its
 * first call and returns it afterwards, and ReleaseFontCache ignores callers. The cache is
 * released only through ReleaseFontCacheInternal or Dispose.
 */
using System;
using CYMENEX.DirectWrite;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Layout;

namespace CYMENEX.XtraPrinting.Native.RichText {
	class PrintingFontCacheManager : DWriteFontCacheManager, IDisposable {
		FontCache fontCache;
		public PrintingFontCacheManager(DocumentLayoutUnitConverter unitConverter, bool allowCjkCorrection, bool useSystemFontQuality)
			: base(unitConverter, allowCjkCorrection, useSystemFontQuality, FontCacheType.Printer) {
		}
		public override FontCache CreateFontCache() {
			if (fontCache == null)
				fontCache = base.CreateFontCache();
			return fontCache;
		}
		public override void ReleaseFontCache(FontCache cache) {
		}
		public void ReleaseFontCacheInternal() {
			// The null check makes repeated release or Dispose calls do nothing.
			if (fontCache != null) {
				base.ReleaseFontCache(fontCache);
				fontCache = null;
			}
		}
		#region IDisposable implementation
		public void Dispose() {
			ReleaseFontCacheInternal();
			fontCache = null;
		}
		#endregion
	}
}
