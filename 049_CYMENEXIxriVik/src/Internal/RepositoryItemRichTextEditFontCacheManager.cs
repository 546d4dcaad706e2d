/*
 * Gives every caller one shared font cache, created on the first request. ReleaseFontCache ignores
 * release requests so the shared cache survives them. Only ForceReleaseFontCache hands it to the
 * base release and clears the field, so the next request builds a fresh cache.
 */
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Layout;
using CYMENEX.RichEdit.Core;

namespace CYMENEX.IxriVik.Internal {
	#region RepositoryItemRichTextEditFontCacheManager
	public class RepositoryItemRichTextEditFontCacheManager : WindowsPlatformFontCacheManager {
		FontCache sharedFontCache;
		public RepositoryItemRichTextEditFontCacheManager(DocumentLayoutUnitConverter unitConverter, bool allowCjkCorrection, bool useSystemFontQuality)
			: base(unitConverter, allowCjkCorrection, useSystemFontQuality, FontCacheType.Cell) {
		}
		public override FontCache CreateFontCache() {
			if (sharedFontCache == null)
				sharedFontCache = base.CreateFontCache();
			return sharedFontCache;
		}
		public override void ReleaseFontCache(FontCache cache) {
		}
		public void ForceReleaseFontCache() {
			if (sharedFontCache != null) {
				base.ReleaseFontCache(sharedFontCache);
				sharedFontCache = null;
			}
		}
	}
	#endregion
}
