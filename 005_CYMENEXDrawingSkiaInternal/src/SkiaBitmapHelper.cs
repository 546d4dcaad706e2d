/*
 * Converts SkiaSharp bitmaps to other color and alpha layouts, writes bitmaps into TIFF scanlines,
 * and maps encoded image origins to System.Drawing rotate/flip values. WriteBitmapToTiff first
 * makes sure it has BGRA 8888 pixels, converting a temporary copy if needed. WriteBgraBitmapToTiff
 * then reads each pixel from native memory, undoes premultiplication, and reorders the bytes to
 * RGB or RGBA. It hands the Tiff object one row at a time. The Tiff object passed in must already
 * be open for writing, because this code only sets image tags and writes scanlines.
 */
using System;
using System.IO;

using CYMENEX.Drawing;
using CYMENEX.Drawing.Internal;
using CYMENEX.Drawing.Internal.Images.Tiff.Interop;

using SkiaSharp;

namespace CYMENEX.Drawing.Skia.Internal;

internal static class SkiaBitmapHelper
{
    /// <summary>
    /// Returns a new premultiplied BGRA copy that the caller must dispose; the source bitmap is not
    /// changed.
    /// </summary>
    public static SKBitmap ConvertToBgra32bpp(SKBitmap bitmap)
    {
        var result = new SKBitmap(bitmap.Width, bitmap.Height, SKColorType.Bgra8888, SKAlphaType.Premul);
        bitmap.CopyTo(result, result.ColorType);
        return result;
    }

    public static SKBitmap ConvertToBgra32bppUnpremul(SKBitmap bitmap)
    {
        return ConvertToColorAlphaType(bitmap, SKColorType.Bgra8888, SKAlphaType.Unpremul);
    }

    /// <summary>
    /// Saves the bitmap as an in-memory PNG and decodes it again so the decoder produces the
    /// requested color and alpha type at the source's size. Rewinding the stream is needed because
    /// saving leaves the position at the end, and decoding from there would read no data.
    /// </summary>
    public static SKBitmap ConvertToColorAlphaType(SKBitmap bitmap, SKColorType colorType, SKAlphaType alphaType)
    {
        using var ms = new MemoryStream();
        SkiaBitmap.SaveToPngStream(ms, bitmap);
        ms.Position = 0;
        return SKBitmap.Decode(ms, bitmap.Info.WithColorType(colorType).WithAlphaType(alphaType));
    }

    public static void WriteBitmapToTiff(Tiff tiff, SKBitmap bitmap, float hRes, float vRes)
    {
        // A Bgra8888 bitmap is written directly. Any other color type is first copied to
        // premultiplied BGRA, and the using declaration disposes that copy once the write returns.
        if (bitmap.ColorType == SKColorType.Bgra8888)
            WriteBgraBitmapToTiff(tiff, bitmap, hRes, vRes);
        else
        {
            using var premulBitmap = ConvertToBgra32bpp(bitmap);
            WriteBgraBitmapToTiff(tiff, premulBitmap, hRes, vRes);
        }
    }

    private static void WriteBgraBitmapToTiff(Tiff tiff, SKBitmap bitmap, float hRes, float vRes)
    {
        System.Diagnostics.Debug.Assert(bitmap.ColorType == SKColorType.Bgra8888);
        // An opaque bitmap drops the alpha channel, so each TIFF pixel gets 3 samples; any other
        // alpha type keeps 4. For example, a 100-pixel row needs a 300-byte buffer when opaque and
        // 400 bytes otherwise.
        bool transparency = bitmap.AlphaType != SKAlphaType.Opaque;
        int SAMPLESPERPIXEL = transparency ? 4 : 3;
        int imageStride = bitmap.Width * SAMPLESPERPIXEL;

        // One native buffer the size of a single output row is reused for every scanline.
        using var bufferMalloc = new TiffMalloc(imageStride);

        tiff.SetImageTags(bitmap.Width, bitmap.Height, transparency, hRes, vRes);
        IntPtr pixels = bitmap.GetPixels();

        // rawIndex is the byte offset of the current source row. It advances by RowBytes rather
        // than Width*4 because Skia rows can carry padding past the last pixel.
        var rawIndex = 0;
        for (int y = 0; y < bitmap.Height; y++)
        {
            int inBufferOffset = rawIndex;
            int outBufferOffset = 0;

            for (int x = 0; x < bitmap.Width; x++)
            {
                // Source pixels are always 4 bytes, stored as B, G, R, A, even when the output
                // drops alpha.
                var b = System.Runtime.InteropServices.Marshal.ReadByte(pixels, inBufferOffset++);
                var g = System.Runtime.InteropServices.Marshal.ReadByte(pixels, inBufferOffset++);
                var r = System.Runtime.InteropServices.Marshal.ReadByte(pixels, inBufferOffset++);
                var a = System.Runtime.InteropServices.Marshal.ReadByte(pixels, inBufferOffset++);

                // Premultiplied components are converted back using each pixel's own alpha, so the
                // color values written to the file are unpremultiplied. Unpremultiplied and opaque
                // sources are copied as they are.
                if (bitmap.AlphaType == SKAlphaType.Premul)
                {
                    var bUnpremul = DXColorsHelper.PremulComponentToUnpremul(b, a);
                    var gUnpremul = DXColorsHelper.PremulComponentToUnpremul(g, a);
                    var rUnpremul = DXColorsHelper.PremulComponentToUnpremul(r, a);

                    b = bUnpremul;
                    g = gUnpremul;
                    r = rUnpremul;
                }

                // The output order is R, G, B, with A appended only when transparency is on.
                System.Runtime.InteropServices.Marshal.WriteByte(bufferMalloc.NativeObject, outBufferOffset++, r);
                System.Runtime.InteropServices.Marshal.WriteByte(bufferMalloc.NativeObject, outBufferOffset++, g);
                System.Runtime.InteropServices.Marshal.WriteByte(bufferMalloc.NativeObject, outBufferOffset++, b);

                if (transparency)
                    System.Runtime.InteropServices.Marshal.WriteByte(bufferMalloc.NativeObject, outBufferOffset++, a);
            }

            // Each row is written as soon as it is filled, using the row index y.
            tiff.WriteScanline(bufferMalloc, y);
            rawIndex += bitmap.RowBytes;
        }
    }

    public static System.Drawing.RotateFlipType MapSkiaImageOrienationToDXRotateFlipType(
        SKEncodedOrigin skEncodedOrigin)
    {
        // Maps the eight orientation values, noted 1 to 8 beside each case, to a rotate/flip pair.
        // Any value not listed falls back to no rotation and no flip.
        switch (skEncodedOrigin)
        {
            case SKEncodedOrigin.TopLeft: //1
                return System.Drawing.RotateFlipType.RotateNoneFlipNone;
            case SKEncodedOrigin.TopRight: //2
                return System.Drawing.RotateFlipType.RotateNoneFlipX;
            case SKEncodedOrigin.BottomRight: //3
                return System.Drawing.RotateFlipType.Rotate180FlipNone;
            case SKEncodedOrigin.BottomLeft: //4
                return System.Drawing.RotateFlipType.RotateNoneFlipY;
            case SKEncodedOrigin.LeftTop: //5
                return System.Drawing.RotateFlipType.Rotate90FlipX;
            case SKEncodedOrigin.RightTop: //6
                return System.Drawing.RotateFlipType.Rotate90FlipNone;
            case SKEncodedOrigin.RightBottom: //7
                return System.Drawing.RotateFlipType.Rotate270FlipX;
            case SKEncodedOrigin.LeftBottom: //8
                return System.Drawing.RotateFlipType.Rotate270FlipNone;
            default:
                return System.Drawing.RotateFlipType.RotateNoneFlipNone;
        }
    }
}
