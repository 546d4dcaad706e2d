/*
 * Maps the owner slider's Value, a fraction from 0 to 1, to the point where its image is drawn,
 * and maps a point back to such a fraction. ScrollArea is a one-pixel-high line across the middle
 * of Bounds, inset by half the image width on each side, so the centred image stays within the
 * bounds.
 */
using CYMENEX.XtraEditors.ViewInfo;
using System;
using System.ComponentModel;
using System.Drawing;

namespace CYMENEX.XtraEditors.ColorWheel
{
    public class ColorSliderViewInfo : BaseControlViewInfo
    {
        public ColorSliderViewInfo(object owner) : base(owner)
        {
        }

        public ColorSlider SliderControl => (ColorSlider)OwnerControl;

        public Image SliderImage => SliderControl.SliderImage;

        public Rectangle ScrollArea
        {
            get
            {
                if (SliderImage == null)
                {
                    return Rectangle.Empty;
                }
                int x = Bounds.X + SliderImage.Width / 2;
                int scrollAreaWidth = Bounds.Width - SliderImage.Width;
                return new Rectangle(x, Bounds.Y + Bounds.Height / 2, scrollAreaWidth, 1);
            }
        }

        [Obsolete("Use SliderPosition")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Point SliderPoisition => SliderPosition;

        /// <summary>
        /// For Bounds at X 0 with width 200 and a 20-wide image, ScrollArea starts at 10 with width
        /// 180; Value 0.5 gives X 100 and SliderBounds starting at X 90.
        /// </summary>
        public Point SliderPosition => new Point(ScrollArea.X + (int)(ScrollArea.Width * SliderControl.Value), ScrollArea.Y);

        public Rectangle SliderBounds
        {
            get
            {
                if (SliderImage == null)
                {
                    return Rectangle.Empty;
                }
                return new Rectangle(SliderPosition.X - SliderImage.Width / 2, SliderPosition.Y - SliderImage.Height / 2, SliderImage.Width, SliderImage.Height);
            }
        }

        public double ValueFromPoint(Point pt)
        {
            // The result is clamped to 0..1, so X 55 in that example gives 45/180 = 0.25, and
            // points past either end give 0 or 1.
            return Math.Max(0, Math.Min(1, (float)(pt.X - ScrollArea.X) / (float)ScrollArea.Width));
        }
    }
}
