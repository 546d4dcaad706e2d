/*
 * Measures text for the tree map on a small off-screen bitmap, after scaling each font through an
 * optional DPI provider. Each thread gets its own default instance, created lazily on first use.
 * RecreateDefault replaces that instance and disposes the previous one. Tab stops are fixed at 20
 * units, and widths of a single character are cached per scaled font for up to 100 fonts.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using CYMENEX.Drawing;
using CYMENEX.Drawing.Internal;
namespace CYMENEX.XtraTreeMap.Native {
    public class TextMeasurer : IDisposable {
        private const int CacheLimit = 100;
        public const float TabStop = 20f;
        public static readonly float[] TabStops = new float[] { TabStop };
        readonly DXBitmap bitmap;
        readonly IDXGraphics graphics;
        readonly ITreeMapDpiProvider dpiProvider;
        readonly Dictionary<DXFont, float> fontSymbolWidhtCache = new Dictionary<DXFont, float>();
        /// <summary>
        /// ThreadStatic gives each thread its own instance, so Default and RecreateDefault only
        /// affect the calling thread.
        /// </summary>
        [ThreadStatic]
        static TextMeasurer instance = null;
        public static TextMeasurer Default {
            get {
                if(instance == null)
                    RecreateDefault();
                return instance;
            }
        }
        public static void RecreateDefault(ITreeMapDpiProvider fontScaleProvider = null) {
            if(instance != null)
                instance.Dispose();
            instance = new TextMeasurer(fontScaleProvider);
        }
        TextMeasurer(ITreeMapDpiProvider dpiProvider) {
            // The bitmap only provides a graphics surface for measuring, and its size reuses
            // CacheLimit, giving 100 by 100.
            bitmap = new DXBitmap(CacheLimit, CacheLimit);
            graphics = bitmap.CreateGraphics();
            this.dpiProvider = dpiProvider;
        }
        /// <summary>
        /// The finalizer releases the graphics and the bitmap when Dispose was not called. Dispose
        /// suppresses the finalizer so they are not released twice.
        /// </summary>
        ~TextMeasurer() {
            DisposeCore();
        }
        public void Dispose() {
            DisposeCore();
            GC.SuppressFinalize(this);
        }
        void DisposeCore() {
            graphics?.Dispose();
            bitmap?.Dispose();
        }
        public SizeF MeasureString(string str, DXFont font, int availableWidth, DXStringTrimming stringTrimming) {
            font = ScaleFont(font);
            DXStringFormat format = new DXStringFormat() {
                Trimming = stringTrimming,
            };
            format.TabStops = TabStops;
            return graphics.MeasureString(str, font, availableWidth, format);
        }
        public SizeF MeasureString(string str, DXFont font) {
            // A width of 999999 keeps ordinary strings on one line, with character trimming.
            return MeasureString(str, font, 999999, DXStringTrimming.Character);
        }
        public SizeF MeasureString(string str, DXFont font, DXStringAlignment alignment, DXStringAlignment lineAlignment) {
            font = ScaleFont(font);
            DXStringFormat format = new DXStringFormat();
            format.Alignment = alignment;
            format.LineAlignment = lineAlignment;
            return graphics.MeasureString(str, font, int.MaxValue, format);
        }
        public float GetSymbolWidth(DXFont font, DXStringAlignment horizontalAlignment, DXStringAlignment verticalAlignment) {
            float width;
            DXFont scaledFont = ScaleFont(font);
            // The cache is keyed by the scaled font, so two fonts that scale to the same font
            // share one entry.
            if(!fontSymbolWidhtCache.TryGetValue(scaledFont, out width)) {
                // When the cache holds 100 fonts it is emptied entirely before the new width is
                // added, so it restarts at one entry.
                if(fontSymbolWidhtCache.Count == CacheLimit)
                    fontSymbolWidhtCache.Clear();
                // The unscaled font is passed here because MeasureString scales it itself.
                width = MeasureString("a", font, horizontalAlignment, verticalAlignment).Width;
                fontSymbolWidhtCache[scaledFont] = width;
            }
            return width;
        }
        public DXFont ScaleFont(DXFont font) {
            // Without a provider, as after the parameterless RecreateDefault, fonts are measured
            // unscaled.
            if(dpiProvider == null) return font;
            return dpiProvider.ScaleFont(font);
        }
    }
}
