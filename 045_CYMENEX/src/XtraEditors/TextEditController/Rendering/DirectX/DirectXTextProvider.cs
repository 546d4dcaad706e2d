/*
 * Routes measuring, hit-testing and drawing through the owner's DirectXPaint, and falls back to
 * the Uniscribe base behaviour whenever that paint object is null. It uses no device context:
 * GetHdc returns IntPtr.Zero and ReleaseHdc does nothing. Each string is wrapped in a short-lived
 * DirectXStringInfo that is disposed after drawing. Line indexes are turned into block-relative
 * ones before measuring and back afterwards, and far-positioned text is handled by moving the
 * bounds left by their width.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Security;
using CYMENEX.Utils;
using CYMENEX.Utils.DirectXPaint;
using CYMENEX.Utils.DPI;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Colors;
using CYMENEX.Utils.Paint;
using CYMENEX.LookAndFeel;
using CYMENEX.XtraEditors.TextEdit;
using CYMENEX.XtraEditors.TextEditController.InputHandler;
using CYMENEX.XtraEditors.TextEditController.Rendering.Uniscribe;

namespace CYMENEX.XtraEditors.TextEditController.Rendering.DirectX
{
    internal class DirectXTextProvider : UniscribeTextProvider
    {
        public DirectXTextProvider(ITextEditPropertiesProvider owner)
            : base(owner) { }

        /// <summary>
        /// The hdc, width, font and prompt flag are not used here; the drawing methods in this
        /// class set the font on the returned object.
        /// </summary>
        [SecuritySafeCritical]
        protected internal override BaseStringInfo GetStringInfo(GraphicsCache cache, IntPtr hdc, string text, int width, Font font, bool isPromptText)
        {
            return DirectXStringInfo.Initialize(this, text);
        }
        /// <summary>
        /// Every line is reported as needing an update, with no check.
        /// </summary>
        protected internal override bool ShouldUpdateLine(DocumentLine line)
        {
            return true;
        }
        private Font Font { get { return Owner.Font; } }
        private ScaleHelper ScaleDpi { get { return Owner.ScaleDPI; } }
        private DirectXPaint DirectXPaint { get { return Owner.DirectXPaint; } }
        /// <summary>
        /// No device context is used; the string infos here ignore the zero handle passed to them.
        /// </summary>
        protected internal override IntPtr GetHdc(GraphicsCache cache)
        {
            return IntPtr.Zero;
        }
        protected internal override void ReleaseHdc(GraphicsCache cache, IntPtr hdc)
        {
        }
        public override RectangleF[] GetCharRectsCore(DocumentLine line, CharacterRange range, StringFormat stringFormat)
        {
            DirectXPaint dxPaint = DirectXPaint;
            if (dxPaint != null)
            {
                Rectangle measureBounds = GetTextMeasureBounds(line);
                // For far-positioned text the rectangle is shifted left by its width, so its right
                // edge lands on the original X.
                if (IsFarTextPosition) measureBounds.X -= measureBounds.Width;
                return dxPaint.GetCharRangeBounds(line.GetDisplayText(), Font, measureBounds, new StringFormatInfo(stringFormat), range.First, range.Length, GetScaleDpi());
            }
            return base.GetCharRectsCore(line, range, stringFormat);
        }
        public override RectangleF[] GetBlockCharRects(DocumentLine line, StringFormat format, int startBlockIndex, int blockLength, RectangleF bounds, int startIndex, int length)
        {
            DirectXPaint dxPaint = DirectXPaint;
            if (dxPaint == null) return base.GetBlockCharRects(line, format, startBlockIndex, blockLength, bounds, startIndex, length);
            // Only the block's slice of the display text is measured, so startIndex and length are
            // relative to that slice.
            string text = line.GetDisplayText().Substring(startBlockIndex, blockLength);
            return dxPaint.GetCharRangeBounds(text, Font, bounds, new StringFormatInfo(format), startIndex, length, GetScaleDpi());
        }
        public override Point GetBlockCharPosition(DocumentLine line, StringFormat format, int index, bool trailing, int startIndex, int length, RectangleF bounds)
        {
            DirectXPaint dxPaint = DirectXPaint;
            if (dxPaint == null) return base.GetBlockCharPosition(line, format, index, trailing, startIndex, length, bounds);
            // A trailing position refers to the edge after the character, so it is handled as the
            // next index.
            if (trailing) index++;
            string text = line.GetDisplayText().Substring(startIndex, length);
            // Converts the line index to an index within the block. For example, startIndex 10,
            // length 4 and index 13 with trailing give 14 - 10 = 4, which equals the slice length.
            index -= startIndex;
            // At the end of the slice there is no character to measure, so the last one is
            // measured and its far edge is used; a trail of 1 swaps which side counts as far.
            if (index == text.Length)
            {
                int trail;
                RectangleF rect = dxPaint.GetCharBounds(text, Font, bounds, new StringFormatInfo(format), index - 1, GetScaleDpi(), out trail);
                // Both branches place the result one pixel left of the chosen edge.
                int x = (int)(trail == 1 ? rect.Left : rect.Right) - 1;
                return CheckPosition(new Point(x, (int)rect.Y));
            }
            else
            {
                int trail;
                RectangleF rect = dxPaint.GetCharBounds(text, Font, bounds, new StringFormatInfo(format), index, GetScaleDpi(), out trail);
                int x = (int)(trail == 1 ? rect.Right : rect.Left) - 1;
                return CheckPosition(new Point(x, (int)rect.Y));
            }
        }
        public override Point GetCPByCharCore(DocumentLine line, StringFormat format, int cp)
        {
            DirectXPaint dxPaint = DirectXPaint;
            if (dxPaint != null)
            {
                Rectangle measureBounds = GetTextMeasureBounds(line);
                string text = line.GetDisplayText();
                // Empty or null text gets the position from GetDefaultCharPosition for the bounds.
                if (String.IsNullOrEmpty(text)) return GetDefaultCharPosition(measureBounds);
                int textLenth = text.Length;
                // Positions past the end are clamped to the end of the text.
                if (cp > textLenth) cp = textLenth;
                // Here the bounds shift left by one pixel less than the width.
                if (IsFarTextPosition)
                    measureBounds.X -= measureBounds.Width - 1;

                int trail;
                // With a monospace font the position is summed from the widths of a sample "A" and
                // a tab rather than by measuring the text. For example, "a\tb" with cp 2 gives the
                // "A" X plus one "A" width plus one tab width.
                if (Owner.IsMonospaceFont)
                {
                    RectangleF symbolChar = dxPaint.GetCharBounds("A", Font, measureBounds, new StringFormatInfo(format), 0, GetScaleDpi(), out trail);
                    RectangleF tabChar = dxPaint.GetCharBounds("\t", Font, measureBounds, new StringFormatInfo(format), 0, GetScaleDpi(), out trail);
                    float x = symbolChar.X;
                    for (int i = 0; i < cp; i++)
                        x += text[i] == '\t' ? tabChar.Width : symbolChar.Width;
                    return CheckPosition(new Point((int)x, (int)symbolChar.Y));

                }
                // Uses the same edge rule as GetBlockCharPosition: at the end, the last
                // character's far edge; elsewhere, the near edge of character cp.
                if (cp == textLenth)
                {
                    RectangleF rect = dxPaint.GetCharBounds(text, Font, measureBounds, new StringFormatInfo(format), cp - 1, GetScaleDpi(), out trail);
                    int x = (int)(trail == 1 ? rect.Left : rect.Right) - 1;
                    return CheckPosition(new Point(x, (int)rect.Y));
                }
                else
                {
                    RectangleF rect = dxPaint.GetCharBounds(text, Font, measureBounds, new StringFormatInfo(format), cp, GetScaleDpi(), out trail);
                    int x = (int)(trail == 1 ? rect.Right : rect.Left) - 1;
                    return CheckPosition(new Point(x, (int)rect.Y));
                }
            }
            return base.GetCPByCharCore(line, format, cp);
        }
        public override int GetBlockCharIndex(DocumentLine line, StringFormat format, Point position, bool isMousePosition, int startIndex, int length, RectangleF bounds, out bool trailing)
        {
            DirectXPaint dxPaint = DirectXPaint;
            if (dxPaint == null)
                return base.GetBlockCharIndex(line, format, position, isMousePosition, startIndex, length, bounds, out trailing);
            string text = line.GetDisplayText().Substring(startIndex, length);
            // The returned index is relative to the slice, so startIndex is added back to give a
            // line index.
            return dxPaint.GetCharIndexByLocation(text, Font, bounds, new StringFormatInfo(format), position, isMousePosition, GetScaleDpi(), false, out trailing) + startIndex;
        }

        public override int GetCharIndexByPositionCore(DocumentLine line, StringFormat format, Point mp, bool isMousePosition, out bool trailing)
        {
            DirectXPaint dxPaint = DirectXPaint;
            if (dxPaint != null)
            {
                Rectangle measureBounds = GetTextMeasureBounds(line);
                // Far-positioned text shifts the bounds; otherwise the point is offset by
                // TextXPos. TextYPos is added in both cases.
                if (IsFarTextPosition)
                    measureBounds.X -= measureBounds.Width;
                else mp.X += TextXPos;
                mp.Y += TextYPos;
                return dxPaint.GetCharIndexByLocation(line.GetDisplayText(), Font, measureBounds, new StringFormatInfo(format), new Point(mp.X, mp.Y), isMousePosition, GetScaleDpi(), true, out trailing);
            }
            return base.GetCharIndexByPositionCore(line, format, mp, isMousePosition, out trailing);
        }
        int GetScaleDpi()
        {
            ScaleHelper sh = ScaleDpi;
            // Returns -1 when no DPI scaling is in effect, otherwise the scaled DPI value.
            return sh != ScaleHelper.NoScale ? sh.ScaleDpi : -1;
        }
        /// <summary>
        /// Returns the given width unchanged, so no trimming is applied on this path.
        /// </summary>
        protected internal override int CheckDocumentTrimming(GraphicsCache cache, List<DocumentLine> lines, Rectangle bounds, Font font, int maxLineWidth)
        {
            return maxLineWidth;
        }
        protected override void DrawBlockPart(GraphicsCache cache, IntPtr hdc, Segment segment, Color foreColor, StringFormatInfo format, Rectangle bounds, Rectangle clipBounds, string text, UserLookAndFeel lookAndFeel)
        {
            // Here the paint object comes from the cache, not from the owner as in the measuring
            // methods.
            DirectXPaint dxPaint = cache.Paint as DirectXPaint;
            if (dxPaint == null)
            {
                base.DrawBlockPart(cache, hdc, segment, foreColor, format, bounds, clipBounds, text, lookAndFeel);
                return;
            }
            // The clip is set and restored only when the clip bounds do not cover the block
            // horizontally.
            if (clipBounds.Right >= bounds.Right && clipBounds.X <= bounds.X)
                DrawBlockPartCore(cache, dxPaint, segment, foreColor, format, bounds, clipBounds, text, lookAndFeel);
            else
            {
                GraphicsClipState state = cache.SaveAndSetClip(clipBounds, true);
                DrawBlockPartCore(cache, dxPaint, segment, foreColor, format, bounds, clipBounds, text, lookAndFeel);
                cache.RestoreClipRelease(state);
            }
        }
        /// <summary>
        /// Converts the color for the skin, then draws the segment. The first draw stores
        /// DirectXPaint.LastDrawnText on the segment with that color, so later draws of the same
        /// segment reuse that draw info instead of the font.
        /// </summary>
        protected void DrawBlockPartCore(GraphicsCache cache, DirectXPaint dxPaint, Segment segment, Color foreColor, StringFormatInfo format, Rectangle bounds, Rectangle clipBounds, string text, UserLookAndFeel lookAndFeel)
        {
            foreColor = DXSkinColorHelper.GetDXSkinColor(foreColor, lookAndFeel);
            if (segment.DxDrawInfo != null)
            {
                dxPaint.DrawText(segment.DxDrawInfo, text, bounds, bounds.Width, format, foreColor);
                return;
            }
            // The first draw of a segment runs inside a SafeForcedXPaintDpiChange scope created
            // from the cache, which is disposed right after.
            using (SafeForcedXPaintDpiChange.Create(cache))
            {
                dxPaint.DrawText(text, Font, bounds, bounds.Width, format, foreColor);
            }
            DirectXTextDrawInfo drawInfo = dxPaint.LastDrawnText;
            if (drawInfo != null)
                drawInfo.ForeColor = foreColor;
            // This is stored even when null, in which case the next draw takes this path again.
            segment.DxDrawInfo = drawInfo;
        }
        public override void DrawText(GraphicsCache cache, IntPtr hdc, DocumentLine line, Rectangle bounds, Color foreColor, StringFormat format)
        {
            // Draws the display text, so a masked line shows its mask; the clip bounds equal the
            // draw bounds.
            if (IsFarTextPosition) bounds.X -= bounds.Width;
            DrawTextCore(cache, line.GetDisplayText(), bounds, bounds, Font, foreColor, format, line.IsPromptText);
        }
        protected internal override void DrawBitmapCore(GraphicsCache cache, IntPtr hdc, Bitmap bmp, RectangleF destRect, RectangleF srcRect)
        {
            cache.DrawImage(bmp, destRect, srcRect, GraphicsUnit.Pixel);
        }
        protected internal override void FillRectangleCore(GraphicsCache cache, IntPtr hdc, Color color, RectangleF rect, int cornerRadius)
        {
            // The color goes through the skin helper; a positive corner radius fills a rounded
            // rectangle on the rounded bounds, otherwise a plain fill is used.
            color = DXSkinColorHelper.GetDXSkinColor(color, Owner.LookAndFeel);
            if (cornerRadius > 0)
                cache.FillRoundedRectangle(color, Rectangle.Round(rect), new CornerRadius(cornerRadius));
            else
                cache.FillRectangle(color, rect);
        }
        protected internal override void DrawRectangleCore(GraphicsCache cache, IntPtr hdc, Color color, int width, RectangleF rect, int cornerRadius)
        {
            color = DXSkinColorHelper.GetDXSkinColor(color, Owner.LookAndFeel);
            if (cornerRadius > 0)
                cache.DrawRoundedRectangle(color, width, Rectangle.Round(rect), new CornerRadius(cornerRadius));
            else
                cache.DrawRectangle(Rectangle.Round(rect), color, width);
        }
        protected internal override void DrawBlockTextCore(GraphicsCache cache, IntPtr hdc, string text, Font font, Rectangle bounds, Color foreColor, StringFormat format)
        {
            // A null font falls back to the owner's font, and setting it explicitly overrides the
            // string info's own fallback.
            if (font == null) font = Owner.Font;
            using (BaseStringInfo si = GetStringInfo(cache, IntPtr.Zero, text, -1, font, false))
            {
                si.SetFontInternal(font);
                si.Draw(cache, IntPtr.Zero, bounds, bounds, foreColor, format);
            }
        }
        void DrawTextCore(GraphicsCache cache, string text, Rectangle bounds, Rectangle clipBounds, Font font, Color foreColor, StringFormat format, bool isPromptText)
        {
            using (BaseStringInfo si = GetStringInfo(cache, IntPtr.Zero, text, -1, font, isPromptText))
            {
                si.SetFontInternal(font);
                si.Draw(cache, IntPtr.Zero, bounds, clipBounds, foreColor, format);
            }
        }
        public override void SetClip(GraphicsCache cache, RectangleF bounds)
        {
            // Sets the clip on cache.ClipInfo, with the bounds rounded to whole pixels.
            cache.ClipInfo.SetClip(Rectangle.Round(bounds));
        }
        public override void SetClipRegion(GraphicsCache cache, List<RectangleF> rects)
        {
            DirectXPaint dxPaint = DirectXPaint;
            if (dxPaint == null)
            {
                base.SetClipRegion(cache, rects);
                return;
            }
            // Builds one path from all the rectangles and uses it as the clip; the path is
            // disposed once the clip is set.
            DirectXPath path = (DirectXPath)((XPaint)dxPaint).CreateDxPath();
            for (int i = 0; i < rects.Count; i++)
                path.AddRectangle(rects[i]);
            dxPaint.SetPathClip(path, false);
            path.Dispose();
        }
    }
}
