/*
 * Maps a PDF point to a floating-point PointF for shading drawing.
 */
using System.Drawing;

namespace CYMENEX.Pdf.Drawing
{
    public interface IShadingCoordsConverter
    {
        PointF Convert(PdfPoint point);
    }
}
