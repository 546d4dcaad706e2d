/*
 * Holds the layout and hit-testing state for a rating context button: one glyph-sized rect per
 * item after an indent, plus thin zero and max strips at the two ends. CalcViewInfo copies the
 * item's rating and then rebuilds the rects and the strips. CalcHitInfo and OnItemClick turn a
 * mouse point into a rating through CalcRatingValue. The painter reads the result through the hit
 * info and Rating. Glyph images come from the image options or from skin defaults cached on first
 * use.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using CYMENEX.XtraEditors;

namespace CYMENEX.Utils
{
    public class RatingContextButtonViewInfo : ContextItemViewInfo
    {
        /// <summary>
        /// Built on first use from the orientation, direction and glyph size in effect at that
        /// time, then reused.
        /// </summary>
        RatingControlHelper helper;
        List<Rectangle> ratingRects;
        /// <summary>
        /// Padding in pixels at each end of the strip, and also the thickness of the zero and max
        /// strips.
        /// </summary>
        private const int ratingIndent = 5;
        Image defaultGlyph;
        Image defaultCheckedGlyph;
        Image defaultHotGlyph;
        public RatingContextButtonViewInfo(RatingContextButton owner, ContextItemCollectionViewInfo collectionViewInfo) : base(owner, collectionViewInfo)
        {
            Rating = owner.Rating;
            // ClearHitInfo does nothing while there is no hit info.
            ClearHitInfo();
        }

        protected internal RatingControlHelper Helper
        {
            get
            {
                if (helper == null)
                    helper = CreateRatingControlHelper();
                return helper;
            }
        }
        protected override bool CheckViewInfoCore(Rectangle bounds)
        {
            // The layout counts as current only while its copied rating still equals the item's; a
            // changed Item.Rating makes it stale.
            return (Rating == Item.Rating);
        }
        protected virtual RatingControlHelper CreateRatingControlHelper()
        {
            return new RatingControlHelper(Item.Orientation, IsRightToLeft, Glyph.Size, false);
        }
        protected void ClearHitInfo()
        {
            if (RatingHitInfo == null)
                return;
            RatingHitInfo.Clear();
            // Index -1 and value 0 make the painter's hover value -1, so no slot is drawn hovered.
            RatingHitInfo.SetRatingHitIndex(-1);
            RatingHitInfo.SetRatingHitValue(decimal.Zero);
        }
        public override ContextAnimationType GetAnimationType()
        {
            ContextAnimationType animationType = Item.AnimationType;
            // The item's own animation type wins; None falls back to the options' type.
            if (animationType == ContextAnimationType.None)
                animationType = Options.GetAnimationType();
            return animationType;
        }

        protected internal override void OnHoverOut()
        {
            // Leaving the button drops the hover state, so the next paint shows only the committed
            // rating.
            ClearHitInfo();
            base.OnHoverOut();
        }

        protected override bool AllowScale()
        {
            // Scaling is allowed only when the item has its own glyph.
            return base.AllowScale() && Item.HasGlyph;
        }
        protected internal override Image DefaultGlyph
        {
            get
            {
                if (defaultGlyph == null)
                    defaultGlyph = GetSkinElementImage(Skins.EditorsSkins.SkinContextItemRatingIndicator, 0, false);
                return defaultGlyph;
            }
        }
        protected Image DefaultCheckedGlyph
        {
            get
            {
                if (defaultCheckedGlyph == null)
                    defaultCheckedGlyph = GetSkinElementImage(Skins.EditorsSkins.SkinContextItemRatingIndicator, 2, false);
                return defaultCheckedGlyph;
            }
        }
        protected internal Image CheckedGlyph
        {
            // An "ItemChecked" image in the image options, in normal state, takes precedence over
            // the skin default.
            get { return GetImageFromImageOptionsCollection("ItemChecked", Drawing.ObjectState.Normal) ?? DefaultCheckedGlyph; }
        }
        protected internal override Image DefaultHoverGlyph
        {
            get
            {
                if (defaultHotGlyph == null)
                    defaultHotGlyph = GetSkinElementImage(Skins.EditorsSkins.SkinContextItemRatingIndicator, 1, false);
                return defaultHotGlyph;
            }
        }
        protected internal override void CalcBestSize()
        {
            base.CalcBestSize();
            // The size left by the base call is treated as one item's extent and multiplied by
            // ItemCount, plus an indent at each end; 5 items 16 px wide give a width of 90.
            Size = IsHorizontal ? new Size(Item.ItemCount * Size.Width + ratingIndent * 2, Size.Height)
                : new Size(Size.Width, Item.ItemCount * Size.Height + ratingIndent * 2);
        }
        public override void CalcViewInfo(Rectangle bounds)
        {
            base.CalcViewInfo(bounds);
            Rating = Item.Rating;
            // The rects must exist before the strips are built, because both strips read
            // RatingRects.
            CalculateRatingRects();
            CalcZeroRatingRect(bounds);
            CalcMaxRatingRect(bounds);
        }
        /// <summary>
        /// Places the strip past the highest-rating end: right of the last rect for left-to-right,
        /// left of the first for right-to-left, and above the top rect for vertical strips, which
        /// count from the bottom. It needs at least one rect, because it indexes RatingRects[0].
        /// </summary>
        void CalcMaxRatingRect(Rectangle bounds)
        {
            Rectangle zeroRatingRect = Rectangle.Empty;
            Point location = Point.Empty;
            if (Item.Orientation == Orientation.Horizontal)
            {
                location = IsRightToLeft ? new Point(RatingRects[0].Left - ratingIndent, RatingRects[0].Y) : new Point(RatingRects[Item.ItemCount - 1].Right, RatingRects[Item.ItemCount - 1].Y);
                zeroRatingRect = new Rectangle(location, new Size(ratingIndent, RatingRects[0].Height));
            }
            else
            {
                location = new Point(RatingRects[0].X, RatingRects[0].Top - ratingIndent);
                zeroRatingRect = new Rectangle(location, new Size(RatingRects[0].Width, ratingIndent));
            }
            MaxRatingRect = zeroRatingRect;
        }
        /// <summary>
        /// Places the strip at the opposite, lowest end: left of the first rect, right of the last
        /// for right-to-left, or below the last rect for vertical strips.
        /// </summary>
        void CalcZeroRatingRect(Rectangle bounds)
        {
            Rectangle zeroRatingRect = Rectangle.Empty;
            Point location = Point.Empty;
            if (Item.Orientation == Orientation.Horizontal)
            {
                location = IsRightToLeft ? new Point(RatingRects[RatingRects.Count - 1].Right, RatingRects[0].Y) : new Point(RatingRects[0].X - ratingIndent, RatingRects[0].Y);
                zeroRatingRect = new Rectangle(location, new Size(ratingIndent, RatingRects[0].Height));
            }
            else
            {
                location = new Point(RatingRects[0].X, RatingRects[RatingRects.Count - 1].Bottom);
                zeroRatingRect = new Rectangle(location, new Size(RatingRects[0].Width, ratingIndent));
            }
            ZeroRatingRect = zeroRatingRect;
        }
        public decimal Rating { get; internal set; }
        public List<Rectangle> RatingRects
        {
            get
            {
                if (ratingRects == null)
                    ratingRects = new List<Rectangle>();
                return ratingRects;
            }
            private set { ratingRects = value; }
        }
        protected internal Rectangle ZeroRatingRect { get; set; }
        protected internal Rectangle MaxRatingRect { get; set; }
        /// <summary>
        /// The first rect starts one indent in from Bounds, and each following rect abuts the
        /// previous one. With Bounds.X 100 and 16 px glyphs, the rects start at 105, 121, 137. The
        /// order never changes with direction; callers mirror the indices.
        /// </summary>
        protected virtual void CalculateRatingRects()
        {
            List<Rectangle> rects = new List<Rectangle>();
            Size glyphSize = Glyph.Size;
            Point p = new Point();
            for (int i = 0; i < Item.ItemCount; i++)
            {
                if (i == 0)
                    p = IsHorizontal ? new Point(Bounds.Location.X + ratingIndent, Bounds.Location.Y) : new Point(Bounds.Location.X, Bounds.Location.Y + ratingIndent);
                else
                    p = IsHorizontal ? new Point(rects[i - 1].Right, Bounds.Y) : new Point(Bounds.X, rects[i - 1].Bottom);
                Rectangle ratingRect = new Rectangle(p, glyphSize);
                rects.Add(ratingRect);
            }
            RatingRects = rects;
        }
        protected override ContextItemPainter CreatePainter()
        {
            return new RatingContextButtonPainter(this);
        }
        public RatingContextButtonHitInfo RatingHitInfo
        {
            get { return (RatingContextButtonHitInfo)HitInfo; }
        }
        protected internal override ContextItemHitInfo CalcHitInfo(Point point)
        {
            // Returns null outside the bounds. Otherwise it records a RatingIndicator hit only
            // over a glyph rect, along with the rect index and the rating under the point, and
            // requests a redraw so the hover preview follows the pointer.
            if (!Bounds.Contains(point))
                return null;
            RatingContextButtonHitInfo info = new RatingContextButtonHitInfo(point, this);
            ContextItemHitTest hitTest = GetRatingRectIndex(point) == -1 ? ContextItemHitTest.None : ContextItemHitTest.RatingIndicator;
            info.SetHitTest(hitTest);
            info.SetRatingHitIndex(GetRatingRectIndex(point));
            info.SetRatingHitValue(CalcRatingValue(point));
            ViewInfo.Owner.Redraw(Bounds);
            return info;
        }
        public override void OnItemClick(MouseEventArgs e)
        {
            decimal oldRating = Rating;
            Rating = CalcRatingValue(e.Location);
            // Clicking the value that is already set resets the rating to zero, so clicking the
            // third star of a 3 rating in Full precision clears it.
            if (oldRating == Rating)
                Rating = decimal.Zero;
            Item.Rating = Rating;
            base.OnItemClick(e);
        }
        /// <summary>
        /// Off the glyphs, the zero strip gives 0 and the max strip gives ItemCount. Full precision
        /// returns whole numbers: index + 1 for left-to-right, otherwise ItemCount - index, so the
        /// top rect of a 5-item vertical strip gives 5. Other precisions start from the 1-based
        /// slot number and let the helper refine the value within the rect.
        /// </summary>
        protected virtual decimal CalcRatingValue(Point point)
        {
            int index = GetRatingRectIndex(point);
            // A point in neither strip and on no glyph gives a value of zero.
            if (index == -1)
            {
                if (ZeroRatingRect.Contains(point))
                    return decimal.Zero;
                if (MaxRatingRect.Contains(point))
                    return Item.ItemCount;
                return decimal.Zero;
            }
            if (Item.FillPrecision == RatingItemFillPrecision.Full)
            {
                if (Item.Orientation == Orientation.Horizontal && !IsRightToLeft)
                    return index + 1;
                else return Item.ItemCount - index;
            }
            decimal ratingValue;
            if (Item.Orientation == Orientation.Horizontal)
                ratingValue = IsRightToLeft ? RatingRects.Count - 1 - index : index;
            else ratingValue = RatingRects.Count - 1 - index;
            ratingValue += 1.0m;
            if (Item.FillPrecision == RatingItemFillPrecision.Half)
                return Helper.GetRatingRectHalfValue(RatingRects[index], point, ratingValue);
            else
                return Helper.GetRatingRectExactValue(RatingRects[index], point, ratingValue);
        }
        /// <summary>
        /// Returns -1 outside the bounds or when no rating rect holds the point; otherwise it
        /// returns the first rect containing the point.
        /// </summary>
        protected internal virtual int GetRatingRectIndex(Point point)
        {
            if (!Bounds.Contains(point))
                return -1;
            for (int i = 0; i < RatingRects.Count; i++)
            {
                if (RatingRects[i].Contains(point))
                    return i;
            }
            return -1;
        }
        public RectangleF GetAnimatedRect(Rectangle ratingSection, Rectangle ratingRect)
        {
            // Starts from a zero-size rect at the slot's center, using integer halves (105 to 121
            // gives 113). CalcOutAnimationRect then computes the animated rect from it, with
            // ratingSection as the layout and the current animation coefficient.
            RectangleF bounds = new RectangleF((ratingRect.Right + ratingRect.X) / 2, (ratingRect.Bottom + ratingRect.Y) / 2, 0, 0);
            RectangleF layout = ratingSection;
            return CalcOutAnimationRect(bounds, layout, ViewInfo.GetCurrentAnimationCoeff());
        }

        public ImageAttributes GetRatingAnimatedImageAttributes(float sectionOpacity)
        {
            ColorMatrix image = new ColorMatrix();
            // An identity matrix whose alpha scale is the slot opacity, so 0.5 draws the glyph at
            // half its alpha.
            image.Matrix33 = sectionOpacity;
            ImageAttributes ra = new ImageAttributes();
            ra.SetColorMatrix(image);
            return ra;
        }
        public override ContextButtonToolTipEventArgs GetCustomToolTipArgs(Point point)
        {
            // The tooltip carries the rating the pointer is over, not the current rating.
            decimal val = CalcRatingValue(point);
            return new ContextButtonToolTipEventArgs(Item, val);
        }
        public override ContextButtonToolTipEventArgs OnItemToolTip(Point point)
        {
            ContextButtonToolTipEventArgs args = base.OnItemToolTip(point);
            // When no text was supplied, the rating value is shown as text.
            args.Text = !string.IsNullOrEmpty(args.Text) ? args.Text : args.Value.ToString();
            return args;
        }
        /// <summary>
        /// Below the floor the checked glyph is used and above it the normal glyph. At the floor,
        /// the result is normal when the hover fraction is positive and checked otherwise. The
        /// painter calls this only with a positive hover fraction.
        /// </summary>
        protected internal virtual Image GetCurrentImage(int index, decimal ratingFloor, decimal hotFraction)
        {
            Image currentImage = null;
            if (index < ratingFloor) currentImage = CheckedGlyph;
            if (index == ratingFloor)
            {
                if (hotFraction > 0) currentImage = Glyph;
                else currentImage = CheckedGlyph;
            }
            if (index > ratingFloor) currentImage = Glyph;
            return currentImage;
        }
        public RatingContextButton Item { get { return base.Item as RatingContextButton; } }
    }
}
