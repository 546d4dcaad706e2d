/*
 * Pure geometry helpers that turn a form control's bounds and settings into the points, rectangles
 * and font data its renderer draws. Every method works only on its arguments and locals, so calls
 * share no state and each returns a fresh result. Group box and scrollbar layouts come back as
 * view-info objects. A group box that cannot fit is signalled by null, and a scrollbar thumb that
 * cannot fit by an empty rectangle.
 */
using System.Drawing;
using System.Text;
using CYMENEX.Drawing;
using CYMENEX.Office.Drawing;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Drawing {
    public static class FormControlViewInfoCalculator {
        /// <summary>
        /// Builds a small arrow triangle centred in bounds and sized only from its height. For
        /// height 16, half is 8, quarter is 4 and eighth is 2, so an Up arrow has its base from
        /// centerX-4 to centerX+4 at centerY+2 and its apex at centerY-2. Any alignment other than
        /// Up, Down or Left falls to the final branch and points right.
        /// </summary>
        public static PointF[] CalculateTrianglePoints(RectangleF bounds, FormControlButtonAlignment alignment) {
            float borderWidthSix = bounds.Height / 2f;
            float borderWidthTwelve = borderWidthSix / 2f;
            float borderWidthEighteen = borderWidthTwelve / 2f;

            float centerX = bounds.Left + bounds.Width / 2f;
            float centerY = bounds.Top + borderWidthSix;

            float top = centerY - borderWidthEighteen;
            float bottom = centerY + borderWidthEighteen;

            PointF[] points;

            if (alignment == FormControlButtonAlignment.Up) {
                points = new[] { new PointF(centerX - borderWidthTwelve, bottom), new PointF(centerX + borderWidthTwelve, bottom), new PointF(centerX, top) };
            } else if (alignment == FormControlButtonAlignment.Down) {
                points = new[] { new PointF(centerX - borderWidthTwelve, top), new PointF(centerX + borderWidthTwelve, top), new PointF(centerX, bottom) };
            } else if (alignment == FormControlButtonAlignment.Left) {
                points = new[] { new PointF(centerX - borderWidthEighteen, centerY), new PointF(centerX + borderWidthEighteen, centerY - borderWidthTwelve), new PointF(centerX + borderWidthEighteen, centerY + borderWidthTwelve) };
            } else {
                points = new[] { new PointF(centerX - borderWidthEighteen, centerY - borderWidthTwelve), new PointF(centerX - borderWidthEighteen, centerY + borderWidthTwelve), new PointF(centerX + borderWidthEighteen, centerY) };
            }

            return points;
        }

        /// <summary>
        /// Returns the three vertices of a check mark polyline inset from checkBounds in layout
        /// units. For one pixel = 1 and a 12x12 box at the origin, the points are (2,5), (5,8) and
        /// (10,3).
        /// </summary>
        public static PointF[] CalculateCheckMarkPoints(RectangleF checkBounds, float onePixelInLayoutUnits) {
            float borderOffset = onePixelInLayoutUnits * 2f;
            return new[] { 
                new PointF(checkBounds.Left + borderOffset, checkBounds.Top + onePixelInLayoutUnits * 5f),
                new PointF(checkBounds.Left + checkBounds.Width / 2f - onePixelInLayoutUnits, checkBounds.Bottom - onePixelInLayoutUnits * 4f),
                new PointF(checkBounds.Right - borderOffset, checkBounds.Top + onePixelInLayoutUnits * 3f),
            };
        }

        /// <summary>
        /// Concatenates the text of every run in every paragraph, with no separator at paragraph
        /// breaks. Font data comes only from the first run whose properties are not IsDefault. If
        /// there is no such run, the default name and size are used with Regular style.
        /// </summary>
        public static FormControlTextInfo CalculateTextInfo(TextProperties textProperties, string defaultFontName, float defaultFontSize) {
            StringBuilder sb = new StringBuilder();
            DrawingTextCharacterProperties firstRunProperties = null;

            foreach (DrawingTextParagraph paragraph in textProperties.Paragraphs) {
                foreach (IDrawingTextRun textRun in paragraph.Runs) {
                    sb.Append(textRun.Text);
                    DrawingTextCharacterProperties runProperties = textRun.RunProperties;
                    if (firstRunProperties == null && !runProperties.IsDefault)
                        firstRunProperties = runProperties;
                }
            }

            string text = sb.ToString();
            string name = defaultFontName;
            float size = defaultFontSize;
            DXFontStyle style = DXFontStyle.Regular;

            if (firstRunProperties != null) {
                name = firstRunProperties.Latin.Typeface;
                // FontSize is divided by 100, so a value of 1100 yields 11.
                size = firstRunProperties.FontSize / 100;
                if (firstRunProperties.Bold)
                    style |= DXFontStyle.Bold;
                if (firstRunProperties.Italic)
                    style |= DXFontStyle.Italic;
            }

            return new FormControlTextInfo(text, name, size, style);
        }

        /// <summary>
        /// Lays out a caption and an open border around it. The text width is the bounds width
        /// minus the horizontal offset and the text gap on both sides. For a width of 100, an
        /// offset of 8 and a gap of 5, that gives 100-16-10=74. A width of zero or less returns
        /// null so the control is skipped.
        /// </summary>
        public static GroupBoxFormControlViewInfo CalculateGroupBoxViewInfo(RectangleF bounds, SizeF textSize, float internalLeading, float borderToTextDistance, float borderHorizontalOffset) {
            float totalOffset = borderHorizontalOffset * 2f;
            float textBoundsWidth = bounds.Width - totalOffset - borderToTextDistance * 2f;
            if (textBoundsWidth <= 0f)
                return null; // don't draw control     

            float halfOfTextHeight = textSize.Height / 2f;
            float textLeft = bounds.Left + borderHorizontalOffset + borderToTextDistance;
            // The caption is raised by internalLeading, and the border line below sits half a text
            // height lower. This makes the top edge pass through the vertical middle of the
            // caption.
            float textTop = bounds.Top - internalLeading;
            float textBoundsHeight = textSize.Height + halfOfTextHeight;
            RectangleF textBounds = new RectangleF(textLeft, textTop, textBoundsWidth, textBoundsHeight);

            float borderTopOffset = halfOfTextHeight - internalLeading;
            // The end of the top edge after the caption. With left 0, offset 8 and text width 40,
            // the gap in the top edge runs from 8 to 56, capped at right minus offset.
            float lastPointX = System.Math.Min(bounds.Left + totalOffset + textSize.Width, bounds.Right - borderHorizontalOffset);

            // The border is drawn as a polyline running from the caption's left side around the
            // left, bottom and right edges and back along the top. Because it is not closed, the
            // caption gap stays open.
            PointF[] borderPoints = new[] {
                new PointF(bounds.Left + borderHorizontalOffset, bounds.Top + borderTopOffset),
                new PointF(bounds.Left, bounds.Top + borderTopOffset),
                new PointF(bounds.Left, bounds.Bottom),
                new PointF(bounds.Right, bounds.Bottom),
                new PointF(bounds.Right, bounds.Top + borderTopOffset),
                new PointF(lastPointX, bounds.Top + borderTopOffset)};

            return new GroupBoxFormControlViewInfo(textBounds, borderPoints);
        }

        public static ScrollbarFormControlViewInfo CalculateScrollbarViewInfo(RectangleF bounds, int value, int minValue, int maxValue,
            float minThumbSize, bool horizontal) {
            return horizontal
                ? CalculateScrollbarHorizontalViewInfo(bounds, value, minValue, maxValue, minThumbSize)
                : CalculateScrollbarVerticalViewInfo(bounds, value, minValue, maxValue, minThumbSize);
        }

        /// <summary>
        /// The end buttons are squares whose side equals the bar's height, placed at the left and
        /// right ends. The thumb spans the full height at the computed horizontal position.
        /// </summary>
        static ScrollbarFormControlViewInfo CalculateScrollbarHorizontalViewInfo(RectangleF bounds, int value, int minValue,
            int maxValue, float minThumbSize) {
            float buttonSize = bounds.Height;
            RectangleF nearButtonBounds = new RectangleF(bounds.Left, bounds.Top, buttonSize, buttonSize);
            RectangleF farButtonBounds = new RectangleF(bounds.Right - buttonSize, bounds.Top, buttonSize, buttonSize);

            ScrollbarThumbInfo thumbInfo = CalculateScrllbarThumbInfo(bounds.Width, buttonSize, bounds.Left, value, minValue, maxValue, minThumbSize);
            RectangleF thumbBounds = thumbInfo == null ? RectangleF.Empty : new RectangleF(thumbInfo.Near, bounds.Top, thumbInfo.ThumbSize, bounds.Height);

            return new ScrollbarFormControlViewInfo(nearButtonBounds, farButtonBounds, thumbBounds);
        }

        /// <summary>
        /// Mirrors the horizontal layout: the square buttons use the bar's width as their side and
        /// sit at the top and bottom, and the thumb runs along the vertical axis.
        /// </summary>
        static ScrollbarFormControlViewInfo CalculateScrollbarVerticalViewInfo(RectangleF bounds, int value, int minValue,
            int maxValue, float minThumbSize) {
            float buttonSize = bounds.Width;
            RectangleF nearButtonBounds = new RectangleF(bounds.Left, bounds.Top, buttonSize, buttonSize);
            RectangleF farButtonBounds = new RectangleF(bounds.Left, bounds.Bottom - buttonSize, buttonSize, buttonSize);

            ScrollbarThumbInfo thumbInfo = CalculateScrllbarThumbInfo(bounds.Height, buttonSize, bounds.Top, value, minValue, maxValue, minThumbSize);
            RectangleF thumbBounds = thumbInfo == null ? RectangleF.Empty : new RectangleF(bounds.Left, thumbInfo.Near, bounds.Width, thumbInfo.ThumbSize);

            return new ScrollbarFormControlViewInfo(nearButtonBounds, farButtonBounds, thumbBounds);
        }

        /// <summary>
        /// The track is the total length minus both buttons, and the thumb gets an equal share for
        /// each of the range+1 positions. Example: total 100, buttons 10, min 0, max 9, value 3 and
        /// minimum thumb 8. The range becomes 10 and the track 80, so the thumb is 8 long. It
        /// starts at 80*0.3+10=34 past topLeft.
        /// </summary>
        static ScrollbarThumbInfo CalculateScrllbarThumbInfo(float totalLength, float buttonLenght, float topLeft, int value, int minValue, int maxValue, float minThumbSize) {
            float range = maxValue - minValue;
            // With min equal to max there is nothing to scroll, so no thumb is produced and
            // callers use RectangleF.Empty.
            if (range == 0f)
                return null;

            range++;
            float length = totalLength - buttonLenght * 2f;
            float thumbLength = length / range;

            // When the computed thumb is shorter than the minimum, the track the thumb start can
            // move over is reduced by the difference before the thumb grows to the minimum.
            if (minThumbSize > thumbLength) {
                length -= minThumbSize - thumbLength;
                thumbLength = minThumbSize;
            }

            // A thumb longer than the remaining track cannot be placed, so no thumb is produced.
            if (length < thumbLength)
                return null;

            float thumbPosition = (value - minValue) / range;
            float thumpPointerPosition = length * thumbPosition + topLeft + buttonLenght;
            return new ScrollbarThumbInfo(thumpPointerPosition, thumbLength);
        }

        /// <summary>
        /// Near is the thumb's start coordinate along the scroll axis, and ThumbSize is its length
        /// along that axis.
        /// </summary>
        class ScrollbarThumbInfo {
            internal ScrollbarThumbInfo(float near, float thumbSize) {
                Near = near;
                ThumbSize = thumbSize;
            }

            internal float Near { get; }
            internal float ThumbSize { get; }
        }
    }
}
