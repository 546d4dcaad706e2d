/*
 * Font cache that creates DirectWrite font infos and gives them access to DirectWrite font faces.
 * Each DWriteFontInfo it creates holds this cache as its owner and asks it for its face and
 * factory. The cache forwards those requests to a face provider that is either injected or created
 * lazily. When a font info is disposed the cache drops that info's cached face, and disposing the
 * cache disposes the provider.
 */
using CYMENEX.DirectX.Common.DirectWrite;
using CYMENEX.DirectX.NativeInterop.DirectWrite;
using CYMENEX.Drawing;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Layout;

namespace CYMENEX.DirectWrite
{
    public class DWriteFontCache : WindowsPlatformFontCache, IDWriteFontCache
    {
        IDWriteFontFaceProvider dWriteFontFaceProvider;
        public IDWriteFontFaceProvider FontFaceProvider
        {
            // Created on first use, with a shared factory, when no provider was passed in.
            get { return dWriteFontFaceProvider ?? (dWriteFontFaceProvider = new DWriteFontFaceProvider(true)); }
        }

        public DWriteFontCache(FontCacheType cacheType, DocumentLayoutUnitConverter unitConverter, bool allowCjkCorrection, bool useSystemFontQuality, IDWriteFontFaceProvider fontFaceProvider = null)
            : base(cacheType, unitConverter, allowCjkCorrection, useSystemFontQuality)
        {
            dWriteFontFaceProvider = fontFaceProvider;
        }

        protected override FontInfo CreateFontInfoCore(string fontName, int doubleFontSize, bool fontBold, bool fontItalic, bool fontStrikeout, bool fontUnderline, int textRotation, FontInfo baselineFontInfo)
        {
            return new DWriteFontInfo(this, Measurer, fontName, doubleFontSize, fontBold, fontItalic, fontStrikeout, fontUnderline, AllowCjkCorrection, textRotation, UseSystemFontQuality, baselineFontInfo);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The provider is disposed even when the caller injected it.
                if (dWriteFontFaceProvider != null)
                    dWriteFontFaceProvider.Dispose();
                dWriteFontFaceProvider = null;
            }
            base.Dispose(disposing);
        }

        #region IDWriteFontCache implementation
        DWriteFactory IDWriteFontCache.Factory
        {
            get { return FontFaceProvider.Factory; }
        }

        DWriteFontFace IDWriteFontCache.GetDWriteFontFace(IDWriteFontInfo info)
        {
            return FontFaceProvider.GetDWriteFontFace(info);
        }

        void IDWriteFontCache.OnDisposeFontInfo(IDWriteFontInfo info)
        {
            // Reads the field rather than the property, so disposing a font info never creates a
            // provider just to remove an entry.
            if (dWriteFontFaceProvider != null)
                dWriteFontFaceProvider.RemoveCachedFontFace(info);
        }
        #endregion
    }
}
