#pragma warning disable CS0618
namespace CYMENEX.XtraEditors.ViewInfo {
    using CYMENEX.Utils;
    using System;
    using System.Drawing;
 
    static class ImageAndTextLayoutHelper {
        public static bool ImageLeftAligned(ImageAlignToText align) {
            return align == ImageAlignToText.LeftTop || align == ImageAlignToText.LeftCenter || align == ImageAlignToText.LeftBottom;
        }
        public static bool ImageRightAligned(ImageAlignToText align) {
            return align == ImageAlignToText.RightTop || align == ImageAlignToText.RightCenter || align == ImageAlignToText.RightBottom;
        }
        public static bool ImageTopAligned(ImageAlignToText align) {
            return align == ImageAlignToText.TopLeft || align == ImageAlignToText.TopCenter || align == ImageAlignToText.TopRight;
        }
        public static bool ImageBottomAligned(ImageAlignToText align) {
            return align == ImageAlignToText.BottomLeft || align == ImageAlignToText.BottomCenter || align == ImageAlignToText.BottomRight;
        }
        /// <summary>
        /// Y is chosen first and then X. For left and right alignments the image sits beside the
        /// text, aligned top, center or bottom. For top and bottom alignments it sits above or
        /// below with the indent, aligned left, center or right. Example: LeftCenter, text
        /// (100,50,80,20), image 16x32, indent 4 gives Y = 50 - (32-20)/2 = 44 and X = 100 - 4 - 16
        /// = 80.
        /// </summary>
        public static Rectangle CalcImageAttachedToTextBounds(Rectangle textBounds, Size imageSize, ImageAlignToText align, int indentBetweenImageAndText) {
            Rectangle imageBounds = new Rectangle(Point.Empty, imageSize);
            if(align == ImageAlignToText.LeftTop || align == ImageAlignToText.RightTop)
                imageBounds.Y = textBounds.Y;
            else if(align == ImageAlignToText.LeftCenter || align == ImageAlignToText.RightCenter)
                imageBounds.Y = textBounds.Y - (imageBounds.Height - textBounds.Height) / 2;
            else if(align == ImageAlignToText.LeftBottom || align == ImageAlignToText.RightBottom)
                imageBounds.Y = textBounds.Bottom - imageBounds.Height;
            else if(ImageTopAligned(align))
                imageBounds.Y = textBounds.Top - imageBounds.Height - indentBetweenImageAndText;
            else if(ImageBottomAligned(align))
                imageBounds.Y = textBounds.Bottom + indentBetweenImageAndText;
            if(ImageLeftAligned(align)) {
                imageBounds.X = textBounds.X - indentBetweenImageAndText - imageBounds.Width;
            }
            else if(ImageRightAligned(align)) {
                imageBounds.X = textBounds.Right + indentBetweenImageAndText;
            }
            else if(align == ImageAlignToText.TopLeft || align == ImageAlignToText.BottomLeft) {
                imageBounds.X = textBounds.X;
            }
            else if(align == ImageAlignToText.TopCenter || align == ImageAlignToText.BottomCenter) {
                imageBounds.X = textBounds.X + (textBounds.Width - imageBounds.Width) / 2;
            }
            else if(align == ImageAlignToText.TopRight || align == ImageAlignToText.BottomRight) {
                imageBounds.X = textBounds.Right - imageBounds.Width;
            }
            return imageBounds;
        }
        /// <summary>
        /// The result keeps textSize, except that centered text with a left image can be narrowed.
        /// An image with zero width or height reserves no space on that axis.
        /// </summary>
        public static Rectangle CalcTextBounds(Rectangle contentBounds, Size textSize, Size imageSize, ImageAlignToText align, int indentBetweenImageAndText, AppearanceObject textAppearance) {
            Rectangle textBounds = new Rectangle(Point.Empty, textSize);
            // Near alignment with a left image starts the text after the image and the indent.
            if(textAppearance.TextOptions.HAlignment == HorzAlignment.Near) {
                if(ImageLeftAligned(align) && imageSize.Width > 0)
                    textBounds.X = contentBounds.X + imageSize.Width + indentBetweenImageAndText;
                else
                    textBounds.X = contentBounds.X;
            }
            else if(textAppearance.TextOptions.HAlignment == HorzAlignment.Far) {
                // Far alignment with a right image ends the text before the indent and the image.
                if(ImageRightAligned(align) && imageSize.Width > 0)
                    textBounds.X = contentBounds.Right - imageSize.Width - indentBetweenImageAndText - textSize.Width;
                else
                    textBounds.X = contentBounds.Right - textSize.Width;
            }
            else {
                // The width of text plus image is capped at the content width and centered.
                // Example: content X 0 width 100, text 60, image 20, indent 4 gives a total of 84
                // and X 8. A left image moves the text to 32, ending at 92, so nothing is trimmed.
                int totalWidth = textSize.Width;
                int horAdjust = 0;
                if(ImageLeftAligned(align) || ImageRightAligned(align)) {
                    if(imageSize.Width > 0) {
                        horAdjust = indentBetweenImageAndText + imageSize.Width;
                        totalWidth = Math.Min(contentBounds.Width, totalWidth + horAdjust);
                    }
                }
                textBounds.X = contentBounds.X + (contentBounds.Width - totalWidth) / 2;
                if(ImageLeftAligned(align) && horAdjust > 0) {
                    textBounds.X += horAdjust;                  
                    // When the shifted text would pass the content's right edge, its width is cut
                    // by the overflow.
                    int excess = textBounds.Right - contentBounds.Right;
                    if(excess > 0) textBounds.Width -= excess;
                }
            }
            if(textAppearance.TextOptions.VAlignment == VertAlignment.Top) {
                if(ImageTopAligned(align) && imageSize.Height > 0)
                    textBounds.Y = contentBounds.Y + imageSize.Height + indentBetweenImageAndText;
                else
                    textBounds.Y = contentBounds.Y;
            }
            else if(textAppearance.TextOptions.VAlignment == VertAlignment.Bottom) {
                if(ImageBottomAligned(align) && imageSize.Height > 0)
                    textBounds.Y = contentBounds.Bottom - imageSize.Height - indentBetweenImageAndText - textSize.Height;
                else
                    textBounds.Y = contentBounds.Bottom - textSize.Height;
            }
            else {
                // Vertical centering, unlike horizontal, doesn't cap the combined height, so it
                // can start above contentBounds.Y.
                int totalHeight = textSize.Height;
                int verticalAdjust = 0;
                if(ImageTopAligned(align) || ImageBottomAligned(align)) {
                    if(imageSize.Height > 0) {
                        verticalAdjust = indentBetweenImageAndText + imageSize.Height;
                        totalHeight += verticalAdjust;
                    }
                }
                textBounds.Y = contentBounds.Y + (contentBounds.Height - totalHeight) / 2;
                // verticalAdjust is 0 when the image has no height, so this adds nothing then.
                if(ImageTopAligned(align))
                    textBounds.Y += verticalAdjust;
            }
            return textBounds;
        }
    }
}
