/*
 * Builds up and down scroll "more" buttons for each cell of a scrollable timeline cell container,
 * each carrying a count of appointments scrolled out of view above or below. The generic base
 * walks the cells, filters the appointments that span each cell and lays buttons out at the cell's
 * top-right or bottom-right corner. The derived class supplies the span test and the top and
 * bottom scroll positions through a final-layout calculator. Appointment counts are built only
 * when ShowNumbersInMoreButtons is on; without them no up button is created and the down test is
 * never true, so the result stays empty.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using CYMENEX.Skins;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Native;

namespace CYMENEX.XtraScheduler.Internal {
    /// <summary>
    /// Timeline variant over IAppointmentLayoutInfo; each item is cast to AppointmentLayoutInfo, so
    /// other implementations would throw.
    /// </summary>
    internal class TimelineViewScrollContainerMoreButtonsCalculator : TimelineViewScrollContainerMoreButtonsCalculatorBase<IAppointmentLayoutInfo> {
        TimelineViewAppointmentFinalLayoutCalculator PositionCalculator { get; }
        int MaxPosition { get; }

        public TimelineViewScrollContainerMoreButtonsCalculator(SchedulerViewInfoBase viewInfo, TimelineViewAppointmentFinalLayoutCalculator positionCalculator, int maxPosition) : base(viewInfo) {
            PositionCalculator = positionCalculator;
            MaxPosition = maxPosition;
        }

        protected override bool IsFitToCell(int cellIndex, SchedulerViewCellBase cell, IAppointmentLayoutInfo appointmentView) {
            AppointmentLayoutInfo viewInfo = (AppointmentLayoutInfo)appointmentView;
            // The cell index must lie in the inclusive range StartCellIndex..EndCellIndex; start 2
            // and end 4 match cells 2, 3 and 4.
            return viewInfo.StartCellIndex <= cellIndex && !(cellIndex > viewInfo.EndCellIndex);
        }
        protected override int CalculateAppointmentBottomScrollPosition(IAppointmentLayoutInfo info, SchedulerViewCellContainer cellContainer) {
            AppointmentLayoutInfo aInfo = (AppointmentLayoutInfo)info;
            // The result is null when no position calculator was given or when it returns null;
            // the code then falls back to the layout's Position. The cast to int truncates the
            // double.
            double? position = PositionCalculator?.CalculateBottomPosition(aInfo, cellContainer, MaxPosition);
            return (int)(position.HasValue ? position.GetValueOrDefault() : aInfo.Position);
        }
        protected override int CalculateAppointmentScrollPosition(IAppointmentLayoutInfo info, SchedulerViewCellContainer cellContainer) {
            AppointmentLayoutInfo aInfo = (AppointmentLayoutInfo)info;
            // Same fallback as the bottom position, but for the appointment's top edge.
            double? position = PositionCalculator?.CalculateTopPosition(aInfo, cellContainer, MaxPosition);
            return (int)(position.HasValue ? position.GetValueOrDefault() : aInfo.Position);
        }
    }
    internal abstract class TimelineViewScrollContainerMoreButtonsCalculatorBase<T> : MoreButtonsCalculatorBase<T> {
        protected abstract bool IsFitToCell(int cellIndex, SchedulerViewCellBase cell, T appointmentView);
        protected abstract int CalculateAppointmentScrollPosition(T info, SchedulerViewCellContainer cellContainer);
        protected abstract int CalculateAppointmentBottomScrollPosition(T info, SchedulerViewCellContainer cellContainer);

        protected TimelineViewScrollContainerMoreButtonsCalculatorBase(SchedulerViewInfoBase viewInfo) : base(viewInfo) { }

        TimelineViewInfo ViewInfo {
            get { return (TimelineViewInfo)base.ViewInfo; }
        }
        public override MoreButtonCollection CreateMoreButtons(IList<T> intermediateResult, SchedulerViewCellContainer cellContainer) {
            MoreButtonCollection result = new MoreButtonCollection();
            // An empty collection is returned when more buttons are turned off, when the container
            // shows no scroll bar, or when there are no per-cell maximum positions.
            if (!ViewInfo.View.ShowMoreButtons || !ViewInfo.ShouldShowContainerScrollBar() || cellContainer.MaxAppointmentPositionByCells == null)
                return result;
            for (int i = 0; i < cellContainer.Cells.Count; i++) {
                SchedulerViewCellBase cell = cellContainer.Cells[i];
                List<T> infos = null;
                if (ViewInfo.ShowNumbersInMoreButtons) {
                    infos = new List<T>();
                    // AddRange enumerates the Where at once, so the lambda sees this iteration's i
                    // and cell before the loop variable changes.
                    infos.AddRange(intermediateResult.Cast<T>().Where(x => IsFitToCell(i, cell, x)));
                }
                // The check passes for any non-negative maximum position once the container is
                // scrolled at all; CreateUpMoreButton then decides by counting appointments.
                if (IsAboveVisibleArea(cellContainer, cellContainer.MaxAppointmentPositionByCells[i])) {
                    MoreButton result1 = CreateUpMoreButton(cellContainer, cell, infos);
                    if (result1 != null)
                        result.Add(result1);
                }
                // A down button is added when any appointment's bottom lies past the visible
                // bottom; height 200 and offset 50 mean a bottom beyond 250.
                if (infos?.Count(x => CalculateAppointmentBottomScrollPosition(x, cellContainer) > cellContainer.Bounds.Height + cellContainer.CalculateScrollOffset()) > 0)
                    result.Add(CreateDownMoreButton(cellContainer, cell, infos));
            }
            return result;
        }
        MoreButton CreateUpMoreButton(SchedulerViewCellContainer cellContainer, SchedulerViewCellBase cell, List<T> infos) {
            // Appointments whose top is above the scroll offset are counted; a count of zero,
            // including when infos is null, yields no button.
            int countOfAppointmentsAbove = infos?.Count(x => CalculateAppointmentScrollPosition(x, cellContainer) < cellContainer.CalculateScrollOffset()) ?? 0;
            if (countOfAppointmentsAbove == 0)
                return null;
            ScrollMoreButton moreButton = new ScrollMoreButton(cellContainer, ViewInfo.PaintAppearance.MoreButton, ViewInfo.PaintAppearance.MoreButtonHovered);
            moreButton.DirectionUp = true;
            moreButton.Interval = cell.Interval;
            moreButton.Resource = cell.Resource;
            moreButton.AppointmentCount = countOfAppointmentsAbove;
            CalculateUpMoreButtonBounds(moreButton, cell);
            return moreButton;
        }
        MoreButton CreateDownMoreButton(SchedulerViewCellContainer cellContainer, SchedulerViewCellBase cell, List<T> infos) {
            ScrollMoreButton moreButton = new ScrollMoreButton(cellContainer, ViewInfo.PaintAppearance.MoreButton, ViewInfo.PaintAppearance.MoreButtonHovered);
            if (infos != null)
                moreButton.AppointmentCount = infos.Count(x => {
                    double pos = CalculateAppointmentBottomScrollPosition(x, cellContainer);
                    return pos > cellContainer.Bounds.Height + cellContainer.CalculateScrollOffset(); });
            moreButton.DirectionUp = false;
            moreButton.Interval = cell.Interval;
            moreButton.Resource = cell.Resource;
            CalculateDownMoreButtonBounds(moreButton, cell);
            return moreButton;
        }
        void CalculateUpMoreButtonBounds(MoreButton moreButton, SchedulerViewCellBase cell) {
            System.Drawing.Rectangle cellBounds = cell.Bounds;
            Size contentSize = CalculateMoreButtonContentSize(GraphicsCachePool.GetCache(ViewInfo.ScaleDPI, ViewInfo.View?.Control?.DirectXProvider?.DirectXPaint, null), moreButton, cellBounds);
            MoreButtonPainter p = ViewInfo.Painter.MoreButtonPainter;
            SkinPaddingEdges paddings = p.ContentPadding;
            Point contentOffset = moreButton.HasContent ? p.Offset : Point.Empty;
            // The size is at least MoreButtonSize and grows to fit the content plus padding; with
            // a 16x16 minimum, 20x12 content and 4x4 padding, the button is 24x16.
            int moreButtonWidth = Math.Max(MoreButtonSize.Width, contentSize.Width + paddings.Width);
            int moreButtonHeight = Math.Max(MoreButtonSize.Height, contentSize.Height + paddings.Height);
            // The button is right-aligned one pixel inside the cell and two pixels below its top;
            // the skin offset applies only when the button has content.
            int moreButtonLeft = cellBounds.Right - moreButtonWidth - 1 + contentOffset.X;
            int moreButtonTop = cellBounds.Top + 2 - contentOffset.Y;
            System.Drawing.Rectangle absoluteBounds = new System.Drawing.Rectangle(moreButtonLeft, moreButtonTop, moreButtonWidth, moreButtonHeight);
            System.Drawing.Rectangle absoluteContentBounds = new System.Drawing.Rectangle(moreButtonLeft + paddings.Left, moreButtonTop + paddings.Top,
                moreButtonWidth - paddings.Width, moreButtonHeight - paddings.Height);
            // The outer bounds are passed through the converter together with the cell bounds, and
            // the content bounds together with the button's own bounds.
            moreButton.Bounds = CoordConverter.Transform(cellBounds, absoluteBounds);
            moreButton.ContentBounds = CoordConverter.Transform(absoluteContentBounds, absoluteBounds);
        }
        void CalculateDownMoreButtonBounds(MoreButton moreButton, SchedulerViewCellBase cell) {
            System.Drawing.Rectangle cellBounds = cell.Bounds;
            Size contentSize = CalculateMoreButtonContentSize(GraphicsCachePool.GetCache(ViewInfo.ScaleDPI, ViewInfo.View?.Control?.DirectXProvider?.DirectXPaint, null), moreButton, cellBounds);
            MoreButtonPainter p = ViewInfo.Painter.MoreButtonPainter;
            SkinPaddingEdges paddings = p.ContentPadding;
            Point contentOffset = moreButton.HasContent ? p.Offset : Point.Empty;
            int moreButtonWidth = Math.Max(MoreButtonSize.Width, contentSize.Width + paddings.Width);
            int moreButtonHeight = Math.Max(MoreButtonSize.Height, contentSize.Height + paddings.Height);
            int moreButtonLeft = cellBounds.Right - moreButtonWidth - 1 + contentOffset.X;
            // This mirrors the up button but anchors two pixels above the cell bottom, with the
            // vertical skin offset added rather than subtracted.
            int moreButtonTop = cellBounds.Bottom - moreButtonHeight - 2 + contentOffset.Y;
            System.Drawing.Rectangle absoluteBounds = new System.Drawing.Rectangle(moreButtonLeft, moreButtonTop, moreButtonWidth, moreButtonHeight);
            System.Drawing.Rectangle absoluteContentBounds = new System.Drawing.Rectangle(moreButtonLeft + paddings.Left, moreButtonTop + paddings.Top,
                moreButtonWidth - paddings.Width, moreButtonHeight - paddings.Height);
            moreButton.Bounds = CoordConverter.Transform(cellBounds, absoluteBounds);
            moreButton.ContentBounds = CoordConverter.Transform(absoluteContentBounds, absoluteBounds);
        }
        private bool IsAboveVisibleArea(SchedulerViewCellContainer scrollContainer, double position) {
            // A negative position never counts as above the view.
            if (position < 0) return false;
            int offset = scrollContainer.CalculateScrollOffset();
            return offset > 0;
        }
        private bool IsBelowVisibleArea(SchedulerViewCellContainer scrollContainer, double position) {
            if (position < 0) return false;
            int visibleHeight = scrollContainer.Bounds.Height;
            int offset = scrollContainer.CalculateScrollOffset();
            // The position is compared with the visible bottom, which is the container height plus
            // the scroll offset.
            return position > visibleHeight + offset;
        }
    }
}
