/*
 * Works out where a month-view cell's long "more" button sits: a strip at the bottom of the cell
 * content. The strip is inset horizontally by the appointment painter's side paddings and by the
 * cell's side border. The button content is measured first, then the outer bounds and inner
 * content bounds are assigned to the button.
 */
using System;
using CYMENEX.Skins;
using CYMENEX.XtraScheduler.Drawing;

namespace CYMENEX.XtraScheduler.Internal {
    internal class MonthViewMoreButtonsWithContentCalculator : MonthViewMoreButtonsCalculator {
        public MonthViewMoreButtonsWithContentCalculator(SchedulerViewInfoBase viewInfo) :
            base(viewInfo) { }

        MonthViewInfo MonthViewInfo { get { return (MonthViewInfo)ViewInfo; } }
        internal override void CalculateMoreButtonLayout(MoreButton moreButton, SchedulerViewCellBase cell, AppointmentLayoutMode layoutMode) {
            int contentTop = cell.ContentBounds.Y;
            // In Relative layout mode contentTop drops to 0, so the vertical coordinates become
            // relative to the cell content; for example, ContentBounds.Y 40 gives 0.
            if (layoutMode == AppointmentLayoutMode.Relative)
                contentTop -= cell.ContentBounds.Y;
            AppointmentPainter painter = ViewInfo.Painter.AppointmentPainter;
            // The border on the leading side is subtracted: the right border in right-to-left
            // layouts, the left border otherwise.
            int borderWidth = Painter.IsRightToLeft ? cell.RightBorderBounds.Width : cell.LeftBorderBounds.Width;
            // Example: content X 100 and width 120, paddings 2 and 2, border 1 give a rectangle
            // with X 103 and width 115.
            System.Drawing.Rectangle contentBounds = new System.Drawing.Rectangle(cell.ContentBounds.X + painter.LeftPadding + borderWidth, contentTop,
                cell.ContentBounds.Width - (painter.LeftPadding + painter.RightPadding + borderWidth), cell.ContentBounds.Height);

            CalculateMoreButtonContentSize(GraphicsCachePool.GetCache(ViewInfo.ScaleDPI, ViewInfo.View?.Control?.DirectXProvider?.DirectXPaint,null),  moreButton, contentBounds);

            SkinPaddingEdges contentPadding = ViewInfo.Painter.MoreButtonPainter.ContentPadding;
            int cellWidth = cell.ContentBounds.Width;
            int moreButtonHeight = MonthViewInfo.LongMoreButtonHeight;
            int left = contentBounds.Left;
            int right = contentBounds.Right;
            // With the example, right is 218 and right minus cellWidth is 98, so Max gives 103;
            // the button starts at the inset left edge either way.
            int moreButtonLeft = IsRightToLeft ? Math.Min(right, left) : Math.Max(left, right - cellWidth);
            int moreButtonWidth = Math.Min(cellWidth, right - left);
            // The button is lifted by its height plus twice the vertical interspacing; for
            // example, bottom 140, height 20 and interspacing 2 give a top of 116.
            int moreButtonTop = contentBounds.Bottom - moreButtonHeight - 2 * Painter.VerticalInterspacing;
            moreButton.Bounds = new System.Drawing.Rectangle(moreButtonLeft, moreButtonTop, moreButtonWidth, moreButtonHeight);
            // Content is inset horizontally by the skin's content padding and vertically by the
            // appointment painter's top and bottom padding.
            moreButton.ContentBounds = new System.Drawing.Rectangle(moreButtonLeft + contentPadding.Left, moreButtonTop + painter.TopPadding, moreButtonWidth - contentPadding.Width, moreButtonHeight - (painter.TopPadding + painter.BottomPadding));
        }
    }
}
