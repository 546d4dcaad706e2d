/*
 * Lays out the tick labels of a track bar. Calculate first stores labelsTop, the coordinate across
 * the track that labels are offset from, chosen by tick style. When AutoSize is off and ticks are
 * on both sides, it also stores LabelsMaxHeight. It then places each label in turn. Each label's
 * value is mapped to a point along the track, clamped into ContentRect and turned into Bounds,
 * plus MirrorBounds for TickStyle.Both. Only the location changes: each label keeps the size
 * already in its Bounds, so labels must be measured before this runs. Calling Calculate(info)
 * alone reuses the labelsTop and LabelsMaxHeight left by the last full Calculate.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.Utils;

namespace CYMENEX.XtraEditors.Drawing
{
    public class LabelsLayoutCalculator
    {
        /// <summary>
        /// Largest label extent across the track, read by CalcTopMirror. Calculate only refreshes
        /// it when AutoSize is off with ticks on both sides; otherwise it keeps its earlier value.
        /// </summary>
        public int LabelsMaxHeight { get; set; }
        protected TrackBarViewInfo ViewInfo { get; set; }
        /// <summary>
        /// Cross-axis reference coordinate that CalcRectangle offsets labels from; set at the start
        /// of Calculate.
        /// </summary>
        public int labelsTop;

        public LabelsLayoutCalculator(TrackBarViewInfo viewInfo)
        {
            this.ViewInfo = viewInfo;
        }

        public void Calculate()
        {
            this.labelsTop = CalcLabelsTop();
            if (!ViewInfo.Item.AutoSize && ViewInfo.Item.TickStyle == TickStyle.Both)
            {
                LabelsMaxHeight = CalcLabelsMaxHeight();
            }
            foreach (TrackBarLabelInfo info in ViewInfo.Labels)
            {
                Calculate(info);
            }
        }

        private int CalcLabelsTop()
        {
            // For vertical orientation the result is shifted by ClientRect.X minus ClientRect.Y,
            // e.g. X=4, Y=2 gives +2; horizontal gets no shift.
            int arrowAngleCorrect = ViewInfo.Item.Orientation == Orientation.Vertical ? ViewInfo.ClientRect.X - ViewInfo.ClientRect.Y : 0;

            // Reads ViewInfo.TickStyle, while Calculate and Calculate(info) test
            // ViewInfo.Item.TickStyle.
            if (ViewInfo.TickStyle == TickStyle.BottomRight || ViewInfo.TickStyle == TickStyle.Both)
                return ViewInfo.PointsRect.Bottom + arrowAngleCorrect;
            if (ViewInfo.TickStyle == TickStyle.TopLeft)
                return 2 * ViewInfo.MirrorPoint.Y - ViewInfo.PointsRect.Y + arrowAngleCorrect;
            return ViewInfo.PointsRect.Y + arrowAngleCorrect;
        }

        public void Calculate(TrackBarLabelInfo info)
        {
            // Hidden labels get empty Bounds, and their MirrorBounds is left untouched.
            if (!info.Label.Visible)
            {
                info.Bounds = Rectangle.Empty;
                return;
            }

            RepositoryItemTrackBar props = ViewInfo.Item;
            // Pixels per value unit, e.g. width 200 over range 0..10 gives 20. The range divisor
            // is an int turned into float division. When Minimum equals Maximum, both branches
            // below leave the position at 0 instead of using scale.
            float scale = (float) ViewInfo.PointsRect.Width / (props.Maximum - props.Minimum);

            if (props.Orientation == Orientation.Horizontal)
            {
                int x = 0;
                if (props.Minimum != props.Maximum)
                {
                    // Offset of the value from the left end of the range; right-to-left counts
                    // from Maximum instead. E.g. value 3 with scale 20 lands 60 px past
                    // PointsRect.X. A label 31 px wide is then pulled back by (31+1)/2 = 16 to
                    // centre it.
                    int labelPos = ViewInfo.IsRightToLeft
                        ? props.Maximum - info.Label.Value
                        : info.Label.Value - props.Minimum;
                    x = (int) (ViewInfo.PointsRect.X + labelPos * scale + TrackBarViewInfo.LabelDeltaX -
                               (info.Bounds.Width + 1) / 2);
                }

                // Left edge is clamped first, then right, so a label wider than ContentRect ends
                // up right-aligned and may start before ContentRect.X.
                if (x < this.ViewInfo.ContentRect.X)
                {
                    x = this.ViewInfo.ContentRect.X;
                }
                
                if (x + info.Bounds.Width > this.ViewInfo.ContentRect.Right)
                {
                    x = ViewInfo.ContentRect.Right - info.Bounds.Width;
                }

                info.Bounds = CalcRectangle(x, info, false);
                if (ViewInfo.Item.TickStyle == TickStyle.Both)
                {
                    info.MirrorBounds = CalcRectangle(x, info, true);
                }
            }
            else
            {
                // Vertical layout still scales by PointsRect.Width. The position is measured up
                // from ClientRect.Bottom, minus the inset of PointsRect from the client's left
                // edge, then shifted up by twice TrackBarHelper.ClientX.
                int y = 0;
                if (props.Minimum != props.Maximum)
                {
                    int labelPos = ViewInfo.IsRightToLeft
                        ? props.Maximum - info.Label.Value
                        : info.Label.Value - props.Minimum;
                    int pointsAccumulator = ViewInfo.PointsRect.X - ViewInfo.ClientRect.X;
                    y = ViewInfo.ClientRect.Bottom - pointsAccumulator;
                    y = (int) (y - labelPos * scale - (info.Bounds.Height + 1) / 2) - 2 * ViewInfo.TrackBarHelper.ClientX;
                }

                if (y < ViewInfo.ContentRect.Y)
                {
                    y = ViewInfo.ContentRect.Y;
                }

                // Same clamp order as the horizontal case: the bottom clamp wins for labels taller
                // than ContentRect.
                if (y + info.Bounds.Height > ViewInfo.ContentRect.Bottom)
                {
                    y = ViewInfo.ContentRect.Bottom - info.Bounds.Height;
                }
                
                // The along-track y is passed as CalcRectangle's x; the vertical branches there
                // put it into the rectangle's Y.
                info.Bounds = CalcRectangle(y, info, false);
                if (ViewInfo.Item.TickStyle == TickStyle.Both)
                {
                    info.MirrorBounds = CalcRectangle(y, info, true);
                }
            }
        }

        /// <summary>
        /// Builds a label rectangle of the label's current size. x is the along-track coordinate,
        /// and labelsTop plus a style-dependent offset gives the cross coordinate. mirror only
        /// matters for TickStyle.Both.
        /// </summary>
        public virtual Rectangle CalcRectangle(int x, TrackBarLabelInfo info, bool mirror)
        {
            // Gap from the track line's centre to the top of PointsRect, plus
            // DistanceFromTickToLabel. E.g. PointsRect.Y=20, TrackLineRect.Y=10 and height 4 give
            // 20-2-10 = 8 plus that distance.
            int distBetweenTrackAndLabel = ViewInfo.PointsRect.Y - (1 + ViewInfo.TrackLineRect.Height) / 2 - ViewInfo.TrackLineRect.Y + this.ViewInfo.Item.DistanceFromTickToLabel;

            if (ViewInfo.TickStyle == TickStyle.TopLeft)
            {
                if (ViewInfo.Item.Orientation == Orientation.Horizontal)
                {
                    // Top-left ticks put the label before labelsTop by its own height (width when
                    // vertical) plus the gap.
                    return new Rectangle(new Point(x, this.labelsTop - info.Bounds.Height - distBetweenTrackAndLabel), info.Bounds.Size);
                }

                return new Rectangle(new Point(this.labelsTop - info.Bounds.Width - distBetweenTrackAndLabel - TrackBarViewInfo.LabelDeltaY, x), info.Bounds.Size);
            }

            if (ViewInfo.TickStyle == TickStyle.BottomRight)
            {
                if (this.ViewInfo.Item.Orientation == Orientation.Horizontal)
                {
                    return new Rectangle(new Point(x, this.labelsTop + distBetweenTrackAndLabel - 3 * TrackBarViewInfo.LabelDeltaY), info.Bounds.Size);
                }

                return new Rectangle(new Point(this.labelsTop + distBetweenTrackAndLabel, x), info.Bounds.Size);
            }

            if (ViewInfo.TickStyle == TickStyle.Both)
            {
                if (mirror)
                {
                    if (this.ViewInfo.Item.Orientation == Orientation.Horizontal)
                    {
                        // The mirrored copy takes its cross coordinate from CalcTopMirror, fed the
                        // label's cross-axis extent.
                        return new Rectangle(new Point(x, CalcTopMirror(info.Bounds.Height) - distBetweenTrackAndLabel + 4 * TrackBarViewInfo.LabelDeltaY), info.Bounds.Size);
                    }

                    return new Rectangle(new Point(CalcTopMirror(info.Bounds.Width) - distBetweenTrackAndLabel + 3 * TrackBarViewInfo.LabelDeltaY, x + TrackBarViewInfo.LabelDeltaX), info.Bounds.Size);
                }

                if (this.ViewInfo.Item.Orientation == Orientation.Horizontal)
                {
                    return new Rectangle(new Point(x, this.labelsTop + distBetweenTrackAndLabel - 3 * TrackBarViewInfo.LabelDeltaY), info.Bounds.Size);
                }

                return new Rectangle(new Point(this.labelsTop + distBetweenTrackAndLabel, x + TrackBarViewInfo.LabelDeltaX), info.Bounds.Size);
            }

            // Any other tick style offsets by DistanceFromTickToLabel less PointsRect.Height
            // instead of the track gap.
            if (this.ViewInfo.Item.Orientation == Orientation.Horizontal)
            {
                return new Rectangle(new Point(x, this.labelsTop + this.ViewInfo.Item.DistanceFromTickToLabel - ViewInfo.PointsRect.Height), info.Bounds.Size);
            }
            
            return new Rectangle(new Point(this.labelsTop + this.ViewInfo.Item.DistanceFromTickToLabel - ViewInfo.PointsRect.Height + 3 * TrackBarViewInfo.LabelDeltaY, x), info.Bounds.Size);
        }

        /// <summary>
        /// Cross coordinate of a mirrored label, where x is the label's extent across the track.
        /// deltaY is what remains of ContentHeight past PointsRect.Bottom and the label. The base
        /// position is anchored at ContentY plus ClientY when AutoSize is on or the content is
        /// shorter than minRequiredHeight; otherwise it depends on Alignment.
        /// </summary>
        public virtual int CalcTopMirror(int x)
        {
            int TrackBarMinHeight = TrackBarControlUnsafeNativeMethods.PreferredDimension;
            int distBetweenTrackAndLabel = ViewInfo.PointsRect.Y - (1 + ViewInfo.TrackLineRect.Height) / 2 - ViewInfo.TrackLineRect.Y + this.ViewInfo.Item.DistanceFromTickToLabel;
            // Room for a label row on each side. E.g. LabelsMaxHeight 13 and gap 10 give 46 plus
            // twice LabelDeltaY.
            int extraSpace = 2 * (LabelsMaxHeight + distBetweenTrackAndLabel + TrackBarViewInfo.LabelDeltaY);
            int minRequiredHeight = TrackBarMinHeight + extraSpace;
            int deltaY = ViewInfo.TrackBarHelper.ContentHeight - ViewInfo.PointsRect.Bottom - x;

            if (ViewInfo.Item.AutoSize ||
                ViewInfo.TrackBarHelper.ContentHeight < minRequiredHeight)
            {
                return ViewInfo.TrackBarHelper.ContentY + ViewInfo.TrackBarHelper.ClientY + deltaY;
            }
            
            if (ViewInfo.Item.Alignment == VertAlignment.Top)
            {
                return deltaY + ViewInfo.TrackBarHelper.ContentY;
            }
            
            if (ViewInfo.Item.Alignment == VertAlignment.Bottom)
            {
                // Bottom alignment adds all spare height, ContentHeight less minRequiredHeight, to
                // the top position.
                return ViewInfo.TrackBarHelper.ContentHeight + ViewInfo.TrackBarHelper.ContentY - TrackBarMinHeight - extraSpace + deltaY;
            }

            // The centred alignment (the fallback case) sits midway between the top and bottom
            // positions.
            return deltaY + ViewInfo.TrackBarHelper.ContentY + (ViewInfo.TrackBarHelper.ContentHeight - minRequiredHeight) / 2;
        }

        /// <summary>
        /// Largest cross-axis size, height when horizontal and width when vertical, among visible
        /// labels whose value lies within Minimum..Maximum; 0 when none qualify.
        /// </summary>
        public virtual int CalcLabelsMaxHeight()
        {
            int maxHeight = 0;
            int height;
            foreach (TrackBarLabelInfo info in ViewInfo.Labels)
            {
                if (info.Label.Value >= ViewInfo.Item.Minimum &&
                    info.Label.Value <= ViewInfo.Item.Maximum && info.Label.Visible)
                {
                    height = ViewInfo.Item.Orientation == Orientation.Horizontal
                        ? info.Bounds.Height
                        : info.Bounds.Width;
                    maxHeight = Math.Max(maxHeight, height);
                }
            }

            return maxHeight;
        }
    }
}
