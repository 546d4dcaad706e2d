/*
 * Turns the layout positions of appointments in one cell container into view infos for horizontal
 * views, deciding which appointments fit the cell height and which go behind a more button. Each
 * position is compared with two row limits, one for the full cell height and one that leaves room
 * for the more button. Appointments past the full limit are counted as invisible and normally get
 * no view info. Those past only the reduced limit are set aside and hidden afterwards if a cell
 * they span already holds overflow. A cancellation request disposes what was built and returns an
 * empty collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace CYMENEX.XtraScheduler.Internal {
	abstract class HorizontalAppointmentFinalLayoutCalculator : AppointmentFinalLayoutCalculator {
		internal int MoreButtonHeight { get; }
		protected abstract bool ShouldForceInvisibleAppointmentCalculation { get; }
		protected override int AppointmentOffset { get; }
		protected virtual bool ShouldForceMaxAppointmentPositionByCellsCalculation { get { return false; } }
		protected abstract int AppointmentVerticalInterspacing { get; }

		/// <summary>
		/// Uses the subclass's interspacing as the gap between stacked appointments and falls back
		/// to the painter's value when it is negative. The more button reserves its long height
		/// plus one interspacing above and one below.
		/// </summary>
		protected HorizontalAppointmentFinalLayoutCalculator(XtraScheduler.Drawing.SchedulerViewInfoBase viewInfo, Utils.Drawing.GraphicsCache cache) : base(viewInfo, cache) {
			AppointmentOffset = AppointmentVerticalInterspacing;
			if(AppointmentOffset < 0) AppointmentOffset = Painter.VerticalInterspacing;
			MoreButtonHeight = ViewInfo.LongMoreButtonHeight + 2 * Painter.VerticalInterspacing;
		}
		protected override XtraScheduler.Drawing.AppointmentViewInfoCollection CalculateFinalLayoutForCellInfo(AppointmentLayoutInfoCollection appointmentLayoutInfoCollection, XtraScheduler.Drawing.SchedulerViewCellContainer cellContainer) {
			var collection = new XtraScheduler.Drawing.AppointmentViewInfoCollection();
			if(appointmentLayoutInfoCollection.Count == 0) return collection;
			int length = cellContainer.Cells.Count;
			// Every cell starts at -1, so cells that later steps leave untouched never pass the
			// greater-than-zero test in HideAppointmentsIntersectedWithMoreButtons.
			cellContainer.MaxAppointmentPositionByCells = Enumerable.Repeat(-1.0, length).ToArray();
			List<AppointmentViewInfoLayoutInfoPair> mayHideByMoreButtonAppointments = null;
			// Invisible counts are tracked only when more buttons show numbers. The candidate list
			// stays null when invisible appointments are forced to get view infos, and a null list
			// turns off the later hide pass.
			if(ViewInfo.ShowNumbersInMoreButtons) {
				cellContainer.InvisibleAppointmentCountByCells = new int[length];
				mayHideByMoreButtonAppointments = ShouldForceInvisibleAppointmentCalculation ? null : new List<AppointmentViewInfoLayoutInfoPair>();
			}
			// Both limits are taken from the content height of the first visible cell; the second
			// limit subtracts the space reserved for the more button.
			int appointmentMaximumIndex = CalculateAppointmentMaxIndex(cellContainer.Cells[cellContainer.FirstVisibleIndex].ContentBounds.Height);
			int appointmentMaximumIndexWithMoreButton = CalculateAppointmentMaxIndex(cellContainer.Cells[cellContainer.FirstVisibleIndex].ContentBounds.Height - MoreButtonHeight);
			var cellContainerLayoutInfo = new CellContainerLayoutInfo(cellContainer) { MaxAppointmentPosition = appointmentLayoutInfoCollection.MaxPosition };
			foreach(AppointmentLayoutInfo layoutInfo in appointmentLayoutInfoCollection) {
				// Checked before each appointment so a cancelled layout stops early; view infos
				// already built are disposed instead of returned.
				if(ViewInfo.CancellationToken.IsCancellationRequested) {
					collection.ForEach(x => x.Dispose());
					return new XtraScheduler.Drawing.AppointmentViewInfoCollection();
				}
				if(ShouldForceMaxAppointmentPositionByCellsCalculation) CalculatedMaxAppointmentPositionByCells(cellContainer, layoutInfo, layoutInfo.Position);
				// In grow-and-shrink stretch mode no row limit applies, and every appointment gets
				// a view info.
				if(StretchAppointmentsMode != XtraScheduler.StretchAppointmentsMode.GrowAndShrink || !StretchAppointments) {
					// Positions are compared as row indexes. With a max index of 2, rows 0 to 2
					// fit and row 3 is counted as invisible; unless invisible calculation is
					// forced, no view info is built for it.
					if(layoutInfo.Position > appointmentMaximumIndex) {
						CalculatedInvisibleAppointmentCountByCells(cellContainer, layoutInfo);
						if(!ShouldForceMaxAppointmentPositionByCellsCalculation) CalculatedMaxAppointmentPositionByCells(cellContainer, layoutInfo, layoutInfo.Position);
						if(!ShouldForceInvisibleAppointmentCalculation) continue;
					}
				}
				XtraScheduler.Drawing.AppointmentViewInfo appointmentViewInfo = CreateAppointmentViewInfo(layoutInfo, cellContainerLayoutInfo);
				collection.Add(appointmentViewInfo);
				if(StretchAppointmentsMode != XtraScheduler.StretchAppointmentsMode.GrowAndShrink || !StretchAppointments) {
					// Rows that fit the full height but not alongside the more button become
					// candidates. Whether they are hidden depends on overflow recorded in the
					// cells they cover.
					if(layoutInfo.Position > appointmentMaximumIndexWithMoreButton && mayHideByMoreButtonAppointments != null) mayHideByMoreButtonAppointments.Add(new AppointmentViewInfoLayoutInfoPair(appointmentViewInfo, layoutInfo));
				}
			}
			if(ViewInfo.CancellationToken.IsCancellationRequested) {
				collection.ForEach(x => x.Dispose());
				return new XtraScheduler.Drawing.AppointmentViewInfoCollection();
			}
			// Runs after the loop, so the per-cell maximum positions already include every
			// appointment that overflowed.
			HideAppointmentsIntersectedWithMoreButtons(mayHideByMoreButtonAppointments, cellContainerLayoutInfo);
			return collection;
		}
		protected virtual void HideAppointmentsIntersectedWithMoreButtons(List<AppointmentViewInfoLayoutInfoPair> mayHideByMoreButtonAppointments, CellContainerLayoutInfo cellContainerLayoutInfo) {
			if(mayHideByMoreButtonAppointments == null) return;
			XtraScheduler.Drawing.SchedulerViewCellContainer cellContainer = cellContainerLayoutInfo.CellContainer;
			foreach(AppointmentViewInfoLayoutInfoPair pair in mayHideByMoreButtonAppointments) {
				bool needHide = false;
				AppointmentLayoutInfo layoutInfo = pair.LayoutInfo;
				// The span is inclusive, and one cell with a recorded maximum position above zero
				// is enough to hide the appointment.
				for(int i = layoutInfo.StartCellIndex; i <= layoutInfo.EndCellIndex; i++) {
					if(cellContainer.MaxAppointmentPositionByCells[i] > 0) {
						needHide = true;
						break;
					}
				}
				if(needHide) HideAppointmentIntersectedWithMoreButton(cellContainer, pair);
			}
		}
		/// <summary>
		/// Records the appointment in the per-cell maximum position and the invisible count, as the
		/// main loop does for overflowed rows, then flags its view info as hidden by the more
		/// button.
		/// </summary>
		protected virtual void HideAppointmentIntersectedWithMoreButton(XtraScheduler.Drawing.SchedulerViewCellContainer cellContainer, AppointmentViewInfoLayoutInfoPair layoutPair) {
			AppointmentLayoutInfo layoutInfo = layoutPair.LayoutInfo;
			XtraScheduler.Drawing.AppointmentViewInfo appointmentViewInfo = layoutPair.ViewInfo;
			CalculatedMaxAppointmentPositionByCells(cellContainer, layoutInfo, layoutInfo.Position);
			CalculatedInvisibleAppointmentCountByCells(cellContainer, layoutInfo);
			appointmentViewInfo.Visibility.InvisibleMoreButton = true;
		}
		/// <summary>
		/// Works out how many rows of appointment height plus offset fit in the padded height and
		/// returns the last fitting index. The offset is added once because the last row needs no
		/// gap below it. Example: cell 100, paddings 2 and 2, offset 2, appointment height 20 gives
		/// height 98, then 98 / 22 = 4 rows, so the index is 3.
		/// </summary>
		protected virtual int CalculateAppointmentMaxIndex(int cellHeight) {
			double height = cellHeight - Painter.TopPadding - Painter.BottomPadding + AppointmentOffset;
			// Returning -1 puts every position of zero or more over the limit.
			if(height == int.MaxValue || height <= 0 || AppointmentViewInfoHeight <= 0) return -1;
			return ((int)(height / (AppointmentViewInfoHeight + AppointmentOffset))) - 1;
		}
	}
	/// <summary>
	/// Places more buttons for timeline auto-height appointments by using each view info's bounds
	/// in its container. An appointment fits a cell when its interval overlaps the cell interval,
	/// excluding shared endpoints. Its top and bottom give the scroll positions.
	/// </summary>
	class TimelineViewScrollContainerMoreButtonsForAppointmentAutoHeightCalculator : TimelineViewScrollContainerMoreButtonsCalculatorBase<XtraScheduler.Drawing.AppointmentViewInfo> {
		public TimelineViewScrollContainerMoreButtonsForAppointmentAutoHeightCalculator(XtraScheduler.Drawing.SchedulerViewInfoBase viewInfo)
			: base(viewInfo) {
		}
		protected override bool IsFitToCell(int cellIndex, XtraScheduler.Drawing.SchedulerViewCellBase cell, XtraScheduler.Drawing.AppointmentViewInfo appointmentView) {
			return appointmentView.Interval.IntersectsWithExcludingBounds(cell.Interval);
		}
		protected override int CalculateAppointmentBottomScrollPosition(XtraScheduler.Drawing.AppointmentViewInfo info, XtraScheduler.Drawing.SchedulerViewCellContainer cellContainer) {
			return info.GetBoundsInContainer().Bottom;
		}
		protected override int CalculateAppointmentScrollPosition(XtraScheduler.Drawing.AppointmentViewInfo info, XtraScheduler.Drawing.SchedulerViewCellContainer cellContainer) {
			return info.GetBoundsInContainer().Top;
		}
	}
	class TimelineViewStretchedMoreButtonsCalculator : TimelineViewMoreButtonsCalculator {
		public TimelineViewStretchedMoreButtonsCalculator(XtraScheduler.Drawing.SchedulerViewInfoBase viewInfo)
			: base(viewInfo) {
		}
		/// <summary>
		/// Spans the more button across the cell content, minus the appointment paddings and the
		/// border on the leading side, and pins it to the bottom of the area.
		/// </summary>
		internal override void CalculateMoreButtonLayout(XtraScheduler.Drawing.MoreButton moreButton, XtraScheduler.Drawing.SchedulerViewCellBase cell, XtraScheduler.Drawing.AppointmentLayoutMode layoutMode) {
			int verticalBegin = cell.ContentBounds.Y;
			// In relative layout the area's vertical origin becomes zero instead of the cell's
			// top.
			if(layoutMode == XtraScheduler.Drawing.AppointmentLayoutMode.Relative) verticalBegin -= cell.ContentBounds.Y;
			XtraScheduler.Drawing.AppointmentPainter appointmentPainter = ViewInfo.Painter.AppointmentPainter;
			int borderOffset = Painter.IsRightToLeft ? cell.RightBorderBounds.Width : cell.LeftBorderBounds.Width;
			var area = new System.Drawing.Rectangle(cell.ContentBounds.X + appointmentPainter.LeftPadding + borderOffset, verticalBegin, 
				cell.ContentBounds.Width - (appointmentPainter.LeftPadding + appointmentPainter.RightPadding + borderOffset), cell.ContentBounds.Height);
			CalculateMoreButtonContentSize(XtraScheduler.GraphicsCachePool.GetCache(ViewInfo.ScaleDPI, ViewInfo.View?.Control?.DirectXProvider?.DirectXPaint), moreButton, area);
			Skins.SkinPaddingEdges padding = ViewInfo.Painter.MoreButtonPainter.ContentPadding;
			int width = cell.ContentBounds.Width, height = ViewInfo.LongMoreButtonHeight;
			int areaLeft = area.Left, areaRight = area.Right;
			// With nonnegative paddings the width is at least the area width, so both branches
			// resolve to the area's left edge.
			int x = IsRightToLeft ? Math.Min(areaRight, areaLeft) : Math.Max(areaLeft, areaRight - width);
			// Clipping to the area keeps the button inside the right padding.
			int actualWidth = Math.Min(width, areaRight - areaLeft);
			// For example, an area bottom of 200, a height of 20 and an interspacing of 2 give y =
			// 200 - 20 - 1 - 2 = 177.
			int y = area.Bottom - height - 1 - Painter.VerticalInterspacing;
			moreButton.Bounds = new System.Drawing.Rectangle(x, y, actualWidth, height);
			moreButton.ContentBounds = new System.Drawing.Rectangle(x + padding.Left, y + appointmentPainter.TopPadding, actualWidth - padding.Width,
				height - (appointmentPainter.TopPadding + appointmentPainter.BottomPadding));
		}
	}
}
