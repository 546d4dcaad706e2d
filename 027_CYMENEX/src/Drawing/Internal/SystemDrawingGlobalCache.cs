/*
 * Returns System.Drawing brushes, pens, string formats and fonts for their DX descriptions by
 * keeping one cache per resource kind behind a single object. Each Get method simply forwards to
 * its matching cache. All four caches are created together in the constructor and released
 * together in Dispose, so callers share and dispose one instance rather than four.
 */
using CYMENEX.Drawing.Internal.Fonts;
using System;
using System.Drawing;

namespace CYMENEX.Drawing.Internal
{
    public class SystemDrawingGlobalCache : IDisposable
    {
        private SystemDrawingBrushCache brushCache;
        private SystemDrawingPenCache penCache;
        private SystemDrawingStringFormatCache stringFormatCache;
        private SystemDrawingFontCache fontCache;

        /// <summary>
        /// The optional font provider, null by default, is handed only to the font cache; the other
        /// caches take no arguments.
        /// </summary>
        public SystemDrawingGlobalCache(IFontProvider? fontProvider = null)
        {
            this.brushCache = new SystemDrawingBrushCache();
            this.penCache = new SystemDrawingPenCache();
            this.stringFormatCache = new SystemDrawingStringFormatCache();
            this.fontCache = new SystemDrawingFontCache(fontProvider);
        }

        public Brush GetBrush(DXBrush dxBrush)
        {
            return this.brushCache.GetBrush(dxBrush);
        }

        public Pen GetPen(DXPen dxPen)
        {
            return this.penCache.GetPen(dxPen);
        }

        public StringFormat GetStringFormat(DXStringFormat dxStringFormat)
        {
            return this.stringFormatCache.GetStringFormat(dxStringFormat);
        }

        public Font GetFont(DXFont dxFont)
        {
            return this.fontCache.GetFont(dxFont);
        }

        /// <summary>
        /// Each cache is disposed and then set to null, so a second Dispose call skips every step.
        /// The Get methods must not be used after Dispose, since their cache fields are then null.
        /// </summary>
        public void Dispose()
        {
            if (this.brushCache != null)
            {
                this.brushCache.Dispose();
                this.brushCache = null;
            }

            if (this.penCache != null)
            {
                this.penCache.Dispose();
                this.penCache = null;
            }

            if (this.stringFormatCache != null)
            {
                this.stringFormatCache.Dispose();
                this.stringFormatCache = null;
            }

            if (this.fontCache != null)
            {
                this.fontCache.Dispose();
                this.fontCache = null;
            }
        }
    }
}
