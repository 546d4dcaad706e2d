/*
 * Creates the Skia-backed versions of the drawing objects: regions, paths, images, bitmaps, EMF
 * metafiles, fonts, measurers and multi-page TIFF builders. Platform fonts and measurers share the
 * static FontEngine, so faces are matched through one engine. CreateFontEngine instead returns a
 * new engine on each call. CreateImage tries the stream as an EMF metafile, then as SVG, and
 * decodes anything else as a Skia bitmap. ApplyWorkarounds runs one HarfBuzz shaping pass on the
 * default typeface. Its result is thrown away.
 */
#nullable enable

using System.Collections.Generic;
using System.IO;
using System.Drawing;
using HarfBuzzSharp;
using CYMENEX.Utils.Svg;

using SkiaSharp;
using CYMENEX.Emf;
using CYMENEX.Drawing.Internal;
using CYMENEX.Drawing.Internal.Fonts;
using CYMENEX.Drawing.Emf.Internal;
using CYMENEX.Drawing.Svg.Internal;
using System.Diagnostics;
using CYMENEX.XtraPrinting;
using SkiaSharp.HarfBuzz;

namespace CYMENEX.Drawing.Skia.Internal {
    public class SkiaGraphicsObjectsFactory : IDXGraphicsObjectsFactory {
        /// <summary>
        /// Instance of <see cref="SkiaFontEngine"/> that is used to create fonts when using <see cref="SkiaGraphicsObjectsFactory"/>.
        /// </summary>
        internal static SkiaFontEngine FontEngine { get; } = new();

        public DXDrawingBackend Backend => DXDrawingBackend.Skia;

        public IDXRegion CreateRegion() {
            return new SkiaRegion();
        }

        public IDXRegion CreateRegion(RectangleF rectangle) {
            return new SkiaRegion(rectangle);
        }

        public IDXRegion CreateRegion(DXGraphicsPath path) {
            return new SkiaRegion(path);
        }

        public IDXRegion CreateRegion(DXRegionDataNode data) {
            return new SkiaRegion(data);
        }
        public IDXGraphicsPath CreateGraphicsPath(DXFillMode fillMode) {
            return new SkiaGraphicsPath(fillMode);
        }
        public IDXGraphicsPath CreateGraphicsPath(IReadOnlyList<PointF> points, IReadOnlyList<DXPathPointType> types, DXFillMode fillMode) {
            return new SkiaGraphicsPath(points, types, fillMode);
        }
        public IDXImage CreateImage(Stream stream) {
            // The order matters: EMF is tried first, SVG second, and raster decoding is the
            // fallback for any other stream.
            if(EmfMetafile.TryCreateEmfMetafile(stream, out var metafile))
                return metafile;
            if(DXSvgImageHelper.IsSvgImage(stream))
                return new SvgImageWrapper(SvgImage.FromStream(stream));
            return SkiaBitmap.Decode(stream);
        }

        public IDXBitmap CreateBitmap(int width, int height) {
            return new SkiaBitmap(width, height);
        }

        public IDXBitmap CreateBitmap(int width, int height, DXPixelFormat pixelFormat) {
            return new SkiaBitmap(width, height, pixelFormat);
        }

        public IDXMetafile CreateMetafile(Size size, DXMetafileFrameUnit frameUnit, DXEmfType emfType) {
            // The metafile is built from an empty EMF model of the given size and frame unit.
            return new EmfMetafile(new EmfMetafileModel(size, frameUnit));
        }

        public IDXMetafile CreateMetafile(Stream stream, Size size, DXMetafileFrameUnit frameUnit, DXEmfType emfType) {
            Debug.Fail("Can't create metafile from stream");
            return new EmfMetafile(new EmfMetafileModel(size, frameUnit));
        }

        public IDXPlatformFont CreatePlatformFont(DXFont font) {
            // The face is matched by name and style only; size and unit go to SkiaPlatformFont
            // unchanged, and the new font owns the matched face.
            return new SkiaPlatformFont(FontEngine.MatchFontFace(font.Name, font.Style), font.Size, font.Unit);
        }

        public IDXMeasurer CreateMeasurer() {
            // The measurer gets the shared engine, so its face lookups go through the same engine
            // as CreatePlatformFont.
            return new SkiaMeasurer(FontEngine);
        }

        public IMultiPageTiffBuilder CreateMultiPageTiffBuilder(Stream ouputStream, DXTiffImageFormatOptions imageOptions, bool disposeImages) {
            return new SkiaMultipageTiffBuilder(ouputStream, imageOptions, disposeImages);
        }

        public DXFontEngine CreateFontEngine() {
            // Unlike FontEngine, this returns a separate engine each time, so callers do not share
            // its state.
            return new SkiaFontEngine();
        }

        public void ApplyWorkarounds() {
            ApplyHarfbuzzWorkaround();
        }

        // https://github.com/mono/SkiaSharp/issues/1334
        private static void ApplyHarfbuzzWorkaround() {
            // The workaround is skipped when Skia reports no default typeface.
            if(SKTypeface.Default != null) {
                // The typeface's font data is wrapped as a HarfBuzz blob, face and font, and all
                // of them are disposed when the block ends.
                using(var stream = SKTypeface.Default.OpenStream())
                using(var blob = stream.ToHarfBuzzBlob())
                using(var face = new Face(blob, 0))
                using(var font = new HarfBuzzSharp.Font(face))
                using(var buffer = new Buffer()) {
                    buffer.ContentType = ContentType.Unicode;
                    // Direction and script are set after GuessSegmentProperties, so they override
                    // whatever was guessed.
                    buffer.GuessSegmentProperties();
                    buffer.Direction = Direction.LeftToRight;
                    buffer.Script = Script.Latin;
                    // Shapes with no OpenType features; only the shaping call matters, and its
                    // output buffer is discarded.
                    font.Shape(buffer, []);
                }
            }
        }
    }
}
