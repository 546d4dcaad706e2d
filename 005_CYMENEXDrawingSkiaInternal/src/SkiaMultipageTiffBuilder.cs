/*
 * Writes a series of bitmaps as pages of one TIFF stream. The first AppendPage opens the Tiff
 * writer on the output stream. Each later call first writes the current directory so the new page
 * starts a fresh one. Dispose closes the writer, and each image is disposed after its page when
 * disposeImages is set.
 */
using System.IO;

using CYMENEX.Drawing.Internal;
using CYMENEX.Drawing.Internal.Images.Tiff.Interop;

using SkiaSharp;

namespace CYMENEX.Drawing.Skia.Internal;

internal class SkiaMultipageTiffBuilder : IMultiPageTiffBuilder
{
    private readonly Stream outputStream;
    private readonly bool disposeImages;
    private readonly DXTiffImageFormatOptions imageOptions;

    private Tiff tiff = null;

    public SkiaMultipageTiffBuilder(Stream outputStream, DXTiffImageFormatOptions imageOptions, bool disposeImages)
    {
        this.disposeImages = disposeImages;
        this.imageOptions = imageOptions;
        this.outputStream = outputStream;
    }

    public void AppendPage(DXBitmap image)
    {
        var bitmap = ((SkiaBitmap)image.Implementation).Unwrap(false);
        if (tiff == null)
        {
            tiff = Tiff.OpenStreamWrite(outputStream);
        }
        else
            tiff.WriteDirectory();

        SkiaBitmapHelper.WriteBitmapToTiff(tiff, bitmap, image.HorizontalResolution, image.VerticalResolution);
        // The image is disposed only after its pixels have been written.
        if (disposeImages)
            image.Dispose();
    }

    public void Dispose()
    {
        // If no page was appended, nothing was opened and nothing is written. The field is reset
        // so a second Dispose does nothing.
        if (tiff != null)
        {
            tiff.Dispose();
            tiff = null;
        }
    }
}
