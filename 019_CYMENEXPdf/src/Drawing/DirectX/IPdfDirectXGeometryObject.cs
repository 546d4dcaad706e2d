/*
 * Geometry drawable exposing its Direct2D geometry, PDF transform, bounding box and an
 * axis-alignment flag.
 */
using CYMENEX.DirectX.NativeInterop.Direct2D;

namespace CYMENEX.Pdf.Drawing.DirectX
{
    public interface IPdfDirectXGeometryObject
    {
        PdfRectangle BoundingBox { get; }

        bool IsAxisAligned { get; }
        PdfTransformationMatrix Transform { get; }

        D2D1Geometry Geometry { get; }
    }
}
