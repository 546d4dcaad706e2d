/*
 * Small rendering helpers: measuring distance between System.Drawing points through PdfPoint, and
 * building the matrix that turns a page by its own rotation plus an extra viewing rotation.
 */
using CYMENEX.Drawing;
using CYMENEX.Drawing.Internal;
using CYMENEX.Pdf.Native;

namespace CYMENEX.Pdf.Drawing
{
    public static class PdfRenderingUtils
    {
        public static double CalcDistance(System.Drawing.PointF point1, System.Drawing.PointF point2)
        {
            return PdfPoint.Distance(new PdfPoint(point1.X, point1.Y), new PdfPoint(point2.X, point2.Y));
        }

        public static PdfTransformationMatrix CreatePageTransformationMatrix(PdfPage page, int rotationAngle)
        {
            var cropBox = page.CropBox;
            // The caller's angle is added to the page's own Rotate value, and the normalized sum
            // picks the matrix.
            switch (PdfPageTreeObject.NormalizeRotate(rotationAngle + page.Rotate))
            {
                case 90:
                    // The translation terms use the crop box width or height, chosen by angle, to
                    // offset the rotated page.
                    return new PdfTransformationMatrix(0, -1, 1, 0, 0, cropBox.Width);
                case 180:
                    return new PdfTransformationMatrix(-1, 0, 0, -1, cropBox.Width, cropBox.Height);
                case 270:
                    return new PdfTransformationMatrix(0, 1, -1, 0, cropBox.Height, 0);
                // Any normalized value other than 90, 180 or 270, including 0, gives the identity
                // matrix.
                default:
                    return new PdfTransformationMatrix(1, 0, 0, 1, 0, 0);
            }
        }
    }
}
