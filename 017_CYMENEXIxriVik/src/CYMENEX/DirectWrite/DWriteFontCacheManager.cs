/*
 * Font cache manager that produces DirectWrite font caches using the unit converter, CJK
 * correction, font quality and cache type it was built with. Clone keeps the cache type and takes
 * new values for the rest.
 */
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Layout;
using CYMENEX.IxriVik.Drawing;

namespace CYMENEX.DirectWrite
{
    public class DWriteFontCacheManager : RichEditWindowsPlatformFontCacheManager
    {
        public DWriteFontCacheManager(DocumentLayoutUnitConverter unitConverter, bool allowCjkCorrection, bool useSystemFontQuality, FontCacheType cacheType)
            : base(unitConverter, allowCjkCorrection, useSystemFontQuality, cacheType)
        {
        }

        public override FontCache CreateFontCache()
        {
            // No face provider is passed, so each cache lazily creates its own.
            return new DWriteFontCache(CacheType, UnitConverter, AllowCjkCorrection, UseSystemFontQuality);
        }

        public override FontCacheManager Clone(DocumentLayoutUnitConverter unitConverter, bool allowCjkCorrection, bool useSystemFontQuality)
        {
            return new DWriteFontCacheManager(unitConverter, allowCjkCorrection, useSystemFontQuality, CacheType);
        }
    }
}
