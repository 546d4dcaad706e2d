using System.Drawing;

namespace CYMENEX.Pdf.Drawing
{
    /// <summary>
    ///     Represents specific graphical object to paint color rectangle on the base
    ///     3D image in order to distinguish between the image
    ///     states (enabled or disabled).
    /// </summary>
    public static class PdfTextHighlightColorRectanglePainter
    {
        #region Static

        /// <summary>
        ///     Draws the specified color's rectangle on the specified base
        ///     image.
        /// </summary>
        /// <param name="baseImage">
        ///     The initial bitmap.
        /// </param>
        /// <param name="fillColor">
        ///     The rectangle fill Color.
        /// </param>
        /// <param name="rectangle">
        ///     The rectangle to fill.
        /// </param>
        /// <returns>
        ///     Image with rectangle of specified color.
        /// </returns>
        private static Image DrawColorRectangle(
            Image baseImage, Color fillColor, Rectangle rectangle
        )
        {
            // The base image is cloned so the caller's icon stays unchanged; the returned image is
            // a new object that the caller owns and must dispose.
            Image res = (Image)baseImage.Clone();
            // The Graphics and brush are disposed before returning, so the painting is committed
            // to the clone by the time it is handed back.
            using (Graphics g = Graphics.FromImage(res))
                using (SolidBrush brush = new SolidBrush(fillColor))
                    g.FillRectangle(brush, rectangle);

            // The rectangle is not clipped to the image, so any part outside the bitmap is simply
            // not drawn.
            return res;
        }

        /// <summary>
        ///     Draws a small size color rectangle on the specified base
        ///     image.
        /// </summary>
        /// <param name="baseImage">
        ///     The initial bitmap.
        /// </param>
        /// <param name="fillColor">
        ///     The rectangle fill color.
        /// </param>
        /// <returns>
        ///     The image composed of base image with rectangle
        ///     of specified color.
        /// </returns>
        public static Image DrawSmallImageColorRectangle(
            Image baseImage, Color fillColor)
        {
            // The small bar spans x 1 to 14 and y 13 to 15, a 14 by 3 strip along the bottom of a
            // 16 pixel glyph.
            return DrawColorRectangle(
                baseImage, fillColor,
                smallGlyphColorRectangle);
        }

        /// <summary>
        ///     Draws a large size color rectangle on the specified base
        ///     image.
        /// </summary>
        /// <param name="baseImage">
        ///     The initial bitmap.
        /// </param>
        /// <param name="fillColor">
        ///     The rectangle fill color.
        /// </param>
        /// <returns>
        ///     The image composed of base image with rectangle
        ///     of specified color.
        /// </returns>
        public static Image DrawLargeImageColorRectangle(
            Image baseImage, Color fillColor)
        {
            // The large bar spans x 1 to 30 and y 26 to 30, a 30 by 5 strip along the bottom of a
            // 32 pixel glyph.
            return DrawColorRectangle(
                baseImage, fillColor,
                largeGlyphColorRectangle);
        }

        /// <summary>
        ///     Represents the size of small size color rectangle.
        /// </summary>
        private static readonly Rectangle smallGlyphColorRectangle =
            new Rectangle(1, 13, 14, 3);

        /// <summary>
        ///     Represents the size of large size color rectangle.
        /// </summary>
        private static readonly Rectangle largeGlyphColorRectangle =
            new Rectangle(1, 26, 30, 5);

        #endregion
    }
}
