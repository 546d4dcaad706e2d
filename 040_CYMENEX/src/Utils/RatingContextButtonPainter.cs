/*
 * Paints a rating context button as a strip of glyph slots, picking the hover, checked or normal
 * image for each slot and clipping partial glyphs for fractional values. DrawItemCore draws the
 * base item, then walks the view info's RatingRects. Each slot first tries the hover path, and the
 * normal rating path runs only when the hover path drew nothing. Every glyph passes through
 * DrawRatingGlyphCore, which chooses a static draw or one of the animated draws. Geometry comes
 * from the view info's Helper: source rects are in glyph-image space and are offset by the slot's
 * location to get destinations.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using CYMENEX.XtraEditors;

namespace CYMENEX.Utils
{
    public class RatingContextButtonPainter : ContextItemPainter
    {
        public RatingContextButtonPainter(RatingContextButtonViewInfo viewInfo) : base(viewInfo)
        {
        }
        /// <summary>
        /// Set only while sequence animation is active, so it stays null until then;
        /// DrawAnimatedRatingGlyph draws nothing for a sequence frame while it is null.
        /// </summary>
        public List<float> RatingOpacities { get; private set; }
        protected override void DrawItemCore(ContextItemCollectionInfoArgs info)
        {
            base.DrawItemCore(info);
            // Opacities are re-read on every paint, so each sequence frame uses the current
            // per-slot values.
            if (ItemInfo.GetAnimationType() == ContextAnimationType.SequenceAnimation)
                RatingOpacities = ItemInfo.ViewInfo.GetCurrentOpacities();
            DrawRatingButton(info, ItemInfo.IsAnimated);
        }
        protected virtual void DrawRatingButton(ContextItemCollectionInfoArgs info, bool animated)
        {
            int index;
            // With no rating hit info, the value stays at -2, so hotFloor is -2 with no fraction.
            // No slot index (0 or more) is then at or below it, and the hover path draws nothing.
            decimal hotValue = new decimal(-2);
            if (ItemInfo.HitInfo != null && ItemInfo.HitInfo is RatingContextButtonHitInfo)
                hotValue = Convert.ToDecimal(((RatingContextButtonHitInfo)ItemInfo.HitInfo).RatingHitValue) - 1;
            for (int i = 0; i < ItemInfo.RatingRects.Count; i++)
            {
                // The rects are always laid out left to right or top to bottom, so the rating
                // index is mirrored for vertical strips (counted from the bottom) and for
                // right-to-left horizontal strips. With 5 slots, rect 0 gets index 4. The drawing
                // rect itself is still RatingRects[i].
                index = i;
                if (Button.Orientation == Orientation.Vertical)
                    index = ItemInfo.RatingRects.Count - 1 - i;
                else
                    index = ItemInfo.IsRightToLeft ? (ItemInfo.RatingRects.Count - 1 - i) : i;
                DrawRatingItem(info, ItemInfo.RatingRects[i], index, hotValue);
            }
        }
        void DrawRatingItem(ContextItemCollectionInfoArgs info, Rectangle itemRect, int index, decimal hotValue)
        {
            // Hover takes precedence: when the hover path drew the slot, the committed rating is
            // not drawn over it.
            if (DrawHotRatingItem(info, itemRect, index, ItemInfo.Rating, hotValue)) return;
            DrawNormalStateItem(info, index, ItemInfo.Rating, itemRect);
        }
        protected virtual void DrawNormalStateItem(ContextItemCollectionInfoArgs info, int index, decimal rating, Rectangle itemRect)
        {
            // Source rect in glyph-image space, as wide as the slot and as tall as the glyph.
            Rectangle glyphRect = new Rectangle(Point.Empty, new Size(itemRect.Width, ItemInfo.Glyph.Size.Height));
            int ratingFloor = Convert.ToInt32(decimal.Floor(rating));
            decimal ratingFraction = rating - ratingFloor;
            if (rating == decimal.Zero)
            {
                DrawRatingGlyphCore(info, ItemInfo.Glyph, itemRect, glyphRect, index);
                return;
            }
            // For a rating of 3.4, indices 0–2 are fully checked, index 3 is split 0.4 checked and
            // 0.6 normal, and index 4 is normal.
            if (index <= ratingFloor - 1)
            {
                DrawRatingGlyphCore(info, ItemInfo.CheckedGlyph, itemRect, glyphRect, index);
                return;
            }
            if (ratingFraction > 0 && index == ratingFloor)
            {
                Rectangle fractionRect = Rectangle.Empty;
                Rectangle notFractionRect = Rectangle.Empty;
                // When the slot is narrower than the glyph image, the helper derives both parts
                // from the slot rect; otherwise the checked part is the fraction of the glyph rect
                // and the normal part is what remains of it.
                if (glyphRect.Width < ItemInfo.Glyph.Size.Width)
                {
                    var rects = ItemInfo.Helper.CalcPartialRatingAndNormalRects(itemRect, glyphRect, ratingFraction);
                    fractionRect = rects[0];
                    notFractionRect = rects[1];
                }
                else
                {
                    fractionRect = ItemInfo.Helper.CalcFractionRect(glyphRect, ratingFraction);
                    notFractionRect = ItemInfo.Helper.CalcNotFractionRect(glyphRect, fractionRect);
                }
                // A part that comes out empty is skipped rather than drawn.
                if (fractionRect != Rectangle.Empty)
                {
                    // The glyph-space part is moved by the slot's location to get where it lands
                    // on screen.
                    Rectangle ratingItemRect = ItemInfo.Helper.OffsetRect(fractionRect, itemRect.Location);
                    DrawRatingGlyphCore(info, ItemInfo.CheckedGlyph, ratingItemRect, fractionRect, index);
                }
                if (notFractionRect != Rectangle.Empty)
                {
                    Rectangle ratingItemRect = ItemInfo.Helper.OffsetRect(notFractionRect, itemRect.Location);
                    DrawRatingGlyphCore(info, ItemInfo.Glyph, ratingItemRect, notFractionRect, index);
                }
                return;
            }
            DrawRatingGlyphCore(info, ItemInfo.Glyph, itemRect, glyphRect, index);
        }
        /// <summary>
        /// Returns true when it painted the slot. Slots up to hotFloor get the whole hover glyph.
        /// The slot just past hotFloor gets a partial hover glyph when the hover value has a
        /// fraction, and its remainder is filled according to FillPrecision. Other slots return
        /// false, leaving them to DrawNormalStateItem.
        /// </summary>
        protected virtual bool DrawHotRatingItem(ContextItemCollectionInfoArgs info, Rectangle itemRect, int index, decimal rating, decimal hotValue)
        {
            Rectangle glyphRect = new Rectangle(Point.Empty, new Size(itemRect.Width, ItemInfo.Glyph.Height));
            int ratingFloor = Convert.ToInt32(decimal.Floor(rating));
            decimal ratingFraction = rating - ratingFloor;
            int hotFloor = Convert.ToInt32(decimal.Floor(hotValue));
            decimal hotFraction = hotValue - hotFloor;
            if (index <= hotFloor)
            {
                DrawRatingGlyphCore(info, ItemInfo.HoverGlyph, itemRect, glyphRect, index);
                return true;
            }
            if (hotFraction > 0 && index == hotFloor + 1)
            {
                Rectangle glyphHotRect = ItemInfo.Helper.GetGlyphHotRect(itemRect, glyphRect, hotFraction);
                Rectangle ratingItemRect = ItemInfo.Helper.OffsetRect(glyphHotRect, itemRect.Location);
                DrawRatingGlyphCore(info, ItemInfo.HoverGlyph, ratingItemRect, glyphHotRect, index);
                // In Half precision, or in Exact precision on any slot other than the rating's
                // partial one, the rest of the glyph shows the committed state from
                // GetCurrentImage. That is checked below the rating floor and normal at or above
                // it.
                if (Button.FillPrecision == RatingItemFillPrecision.Half || (Button.FillPrecision == RatingItemFillPrecision.Exact && index != ratingFloor))
                {
                    Rectangle notFractionRect = ItemInfo.Helper.CalcNotFractionRect(glyphRect, glyphHotRect);
                    Rectangle notFractionRectLocation = ItemInfo.Helper.OffsetRect(notFractionRect, itemRect.Location);
                    Image currentImage = ItemInfo.GetCurrentImage(index, ratingFloor, hotFraction);
                    DrawRatingGlyphCore(info, currentImage, notFractionRectLocation, notFractionRect, index);
                    return true;
                }
                else
                {
                    // In Exact precision on the rating's own partial slot, both the rating
                    // fraction and the hover fraction must show in one glyph, so the split is
                    // delegated.
                    if (Button.FillPrecision == RatingItemFillPrecision.Exact && index == ratingFloor)
                    {
                        DrawHotRatingItemWithExactValue(info, itemRect, glyphRect, ratingFraction, hotFraction, glyphHotRect, index);
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// When the rating fraction reaches past the hover fraction, the helper yields a checked
        /// band beyond the hover part plus an empty section, which is drawn normal. Otherwise
        /// everything past the hover part is normal. For example, rating 2.7 with hover 2.3 on slot
        /// 2 shows hover up to 0.3, checked from 0.3 to 0.7, and normal for the rest.
        /// </summary>
        protected virtual void DrawHotRatingItemWithExactValue(ContextItemCollectionInfoArgs info, Rectangle itemRect, Rectangle glyphRect, decimal ratingFraction, decimal hotFraction, Rectangle glyphHotRect, int index)
        {
            Rectangle resultRegion;
            if (ratingFraction > hotFraction)
            {
                // The rating fraction is measured against the full glyph image size, not the
                // slot-width glyph rect.
                Rectangle glyphSize = new Rectangle(Point.Empty, ItemInfo.Glyph.Size);
                Rectangle fractionRect = ItemInfo.Helper.CalcFractionRect(glyphSize, ratingFraction);
                if (fractionRect.Right > glyphRect.Right)
                    glyphRect.Width -= fractionRect.Width - glyphRect.Width;
                List<Rectangle> rects = ItemInfo.Helper.CalcGlyphRatingAndEmptySection(glyphRect, glyphHotRect, fractionRect);
                Rectangle ratingRectGlyph = rects[0];
                resultRegion = rects[1];
                Rectangle ratingRect = ItemInfo.Helper.OffsetRect(ratingRectGlyph, itemRect.Location);
                DrawRatingGlyphCore(info, ItemInfo.CheckedGlyph, ratingRect, ratingRectGlyph, index);
            }
            else
                resultRegion = ItemInfo.Helper.CalcGlyphEmptySection(glyphRect, glyphHotRect);
            Rectangle resultRegionLocation = ItemInfo.Helper.OffsetRect(resultRegion, itemRect.Location);
            DrawRatingGlyphCore(info, ItemInfo.Glyph, resultRegionLocation, resultRegion, index);
        }
        /// <summary>
        /// Static drawing uses the color matrix when colorizing is allowed or opacity is not 1, and
        /// uses a plain draw at full opacity. Animated items go to DrawAnimatedRatingGlyph instead.
        /// </summary>
        protected virtual void DrawRatingGlyphCore(ContextItemCollectionInfoArgs info, Image glyph, Rectangle itemRect, Rectangle glyphRect, int index)
        {
            if (!ItemInfo.IsAnimated)
            {
                if (ItemInfo.AllowGlyphColorize)
                {
                    info.Cache.Paint.DrawImageWithColorMatrix(info.Graphics, glyph, itemRect, glyphRect, ItemInfo.GetImageColorMatrix());
                    return;
                }
                else
                {
                    if (ItemInfo.Opacity == 1)
                    {
                        info.Cache.Paint.DrawImage(info.Graphics, glyph, itemRect, glyphRect);
                        return;
                    }
                    info.Cache.Paint.DrawImageWithColorMatrix(info.Graphics, glyph, itemRect, glyphRect, ItemInfo.GetImageColorMatrix());
                }
                return;
            }
            DrawAnimatedRatingGlyph(info, glyph, itemRect, glyphRect, index);
        }
        /// <summary>
        /// Nothing is drawn at opacity 0. The type is checked with separate ifs: opacity animation
        /// draws through the color matrix, out animation draws a resized rect, and sequence
        /// animation applies this slot's opacity.
        /// </summary>
        protected virtual void DrawAnimatedRatingGlyph(ContextItemCollectionInfoArgs info, Image glyph, Rectangle itemRect, Rectangle glyphRect, int index)
        {
            if (ItemInfo.Opacity == 0) return;
            if (ItemInfo.GetAnimationType() == ContextAnimationType.OpacityAnimation)
            {
                info.Cache.Paint.DrawImageWithColorMatrix(info.Graphics, glyph, itemRect, glyphRect, ItemInfo.GetImageColorMatrix());
            }
            if (ItemInfo.GetAnimationType() == ContextAnimationType.OutAnimation)
            {
                // The rating index is mirrored back to its rect position with the same rule
                // DrawRatingButton used; that mirror is its own inverse, so with 5 slots index 4
                // maps to rect 0.
                RectangleF ratingAnimatedRect = ItemInfo.GetAnimatedRect(itemRect, ItemInfo.RatingRects[(ItemInfo.IsRightToLeft && Button.Orientation == Orientation.Horizontal) || Button.Orientation == Orientation.Vertical ? ItemInfo.RatingRects.Count - 1 - index : index]);
                // The three points give the upper-left, upper-right and lower-left corners, which
                // is how the image is stretched into the animated rect.
                PointF[] destPoints = new PointF[] { new PointF(ratingAnimatedRect.X, ratingAnimatedRect.Y), new PointF(ratingAnimatedRect.Right, ratingAnimatedRect.Y), new PointF(ratingAnimatedRect.X, ratingAnimatedRect.Bottom) };
                info.Cache.Paint.DrawImageWithColorMatrix(info.Graphics, glyph, destPoints, glyphRect, ItemInfo.GetImageColorMatrix());
            }
            if (ItemInfo.GetAnimationType() == ContextAnimationType.SequenceAnimation)
            {
                if (RatingOpacities == null) return;
                // Opacities are looked up by rating index, not by rect position.
                info.Cache.Paint.DrawImage(info.Graphics, glyph, itemRect, glyphRect, ItemInfo.GetRatingAnimatedImageAttributes(RatingOpacities[index]));
            }
        }
        /// <summary>
        /// Typed view of the base item; the `as` cast yields null for any other item type.
        /// </summary>
        RatingContextButton Button { get { return ItemInfo.Item; } }
        public new RatingContextButtonViewInfo ItemInfo { get { return base.ItemInfo as RatingContextButtonViewInfo; } }
    }
}
