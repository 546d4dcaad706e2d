/*
 * Renders SVG images to bitmaps and marks those made by RenderImage with a private tag object.
 * DestroyImageIfRequired therefore disposes only tagged images and leaves other images alone, and
 * in either case it clears the caller's reference.
 */
using System.Drawing;
using CYMENEX.Utils.Svg;

namespace CYMENEX.XtraSplashScreen.Utils {
    static class ImageUtils {
        static readonly object DestroyImageTag = new object();

        public static Image RenderImage(SvgImage svgImage, Size? imageSize = null) {
            var image = RenderImageCore(svgImage, imageSize);
            image.Tag = DestroyImageTag;
            return image;
        }
        public static Image RenderImageCore(SvgImage svgImage, Size? imageSize = null) {
            var bitmap = SvgBitmap.Create(svgImage);
            // Without a size, the bitmap renders at its own default size.
            if(imageSize.HasValue)
                return bitmap.Render(imageSize.Value);
            else
                return bitmap.Render();
        }
        public static void DestroyImageIfRequired(ref Image image) {
            if(image != null && image.Tag == DestroyImageTag)
                image.Dispose();
            image = null;
        }
    }
}
