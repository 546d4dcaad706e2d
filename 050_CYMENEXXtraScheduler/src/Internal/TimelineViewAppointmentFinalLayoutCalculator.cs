/*
 * Computes the final rectangles, borders and "more" buttons for appointments in a timeline view,
 * as a subclass of the horizontal layout calculator. It adds steps around the layout pass: before
 * it, auto-height cells may be resized; during it, each appointment's bounds come from its start
 * and end cells, fractional cell offsets and stacking position; after it, container scroll bars
 * are updated once running threads finish. Results are copied into each cell container under a
 * lock on the container's collection, and the container is then marked as calculated. In async
 * mode without per-pixel scrolling, ShiftBounds moves existing appointment and more-button bounds
 * by each container's shifter.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using CYMENEX.Utils.DXUtils;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler.Layout;

#endregion

namespace CYMENEX.XtraScheduler.Internal {

	#region TimelineViewAppointmentFinalLayoutCalculator
	/// <summary>
	/// Every display setting is read from the view's AppointmentDisplayOptions through the
	/// TimelineView property, so these members assume the view really is a TimelineView.
	/// </summary>
	internal class TimelineViewAppointmentFinalLayoutCalculator : HorizontalAppointmentFinalLayoutCalculator  {
		public TimelineViewAppointmentFinalLayoutCalculator(SchedulerViewInfoBase viewInfo, GraphicsCache cache) : base(viewInfo, cache) {
		}
		protected TimelineView TimelineView { get { return ViewInfo.View as TimelineView; } }
		protected override bool StretchAppointments { get { return TimelineView.AppointmentDisplayOptions.StretchAppointments; } }
		protected override StretchAppointmentsMode StretchAppointmentsMode { get { return TimelineView.AppointmentDisplayOptions.StretchAppointmentsMode; } }
		protected override int AppointmentVerticalInterspacing { get { return ((AppointmentDisplayOptions)TimelineView.AppointmentDisplayOptions).InnerAppointmentVerticalInterspacing; } }
		/// <summary>
		/// While the container scroll bar is shown, layout is also forced for appointments that are
		/// not visible.
		/// </summary>
		protected override bool ShouldForceInvisibleAppointmentCalculation { get { return ViewInfo.ShouldShowContainerScrollBar(); } }
		protected override bool ShouldForceMaxAppointmentPositionByCellsCalculation { get { return ViewInfo.ShowNumbersInMoreButtons && ViewInfo.ShouldShowContainerScrollBar(); } }

		/// <summary>
		/// Returns without shifting unless async mode is enabled and per-pixel scrolling is off.
		/// Each container's more buttons are flattened from its MoreButtons entries into one array.
		/// PrevCalculatedBounds is then set to the container's current bounds, and the shifter for
		/// the next call is created from this container.
		/// </summary>
		protected override void ShiftBounds(SchedulerViewCellContainerCollection cellContainers) {
			if(TimelineView.ViewInfo == null || TimelineView.ViewInfo.UseAsyncMode != SchedulerAsyncMode.Enabled || TimelineView.ViewInfo.IsPerPixelScrollActive)
				return;
			foreach(TimelineBase cellContainer in cellContainers) {
				if(cellContainer != null) {
					var viewInfoBoundsShifter = ViewBaseItemsBoundsShifter.CreateShifter(cellContainer);
					viewInfoBoundsShifter.ShiftAppointmentViewInfoBounds();
					viewInfoBoundsShifter.ShiftMoreButtonsBounds(
						cellContainer.MoreButtons.SelectMany(entry => entry.Value).ToArray());
					cellContainer.PrevCalculatedBounds = ((GraphicsInfoArgs)cellContainer).Bounds;
				}
			}
		}
		/// <summary>
		/// Runs only with auto-height cells. If no container height changed for the minimum
		/// appointment height, it stops there. Otherwise the changed headers, cells and navigation
		/// buttons are laid out again, so that the bounds computed next use the new heights.
		/// </summary>
		protected override void BeforeFinalLayoutCalculation() {
			TimelineViewInfo vi = TimelineView.ViewInfo;
			if (!vi.IsAutoHeightCellsEnabled())
				return;
			int minAppointmentHeight = CalculateMinAppointmentHeight();
			int[] changedIndices = vi.RecalculateCellContainerHeights(minAppointmentHeight);
			if (changedIndices.Length == 0)
				return;
			GraphicsCache cache = GetActualGraphicsCache();
			vi.CalculateAutoHeightHeadersAndCells(cache, changedIndices);
			vi.ExecuteNavigationButtonsLayoutCalculator(cache);
		}

		/// <summary>
		/// Old view infos are disposed before they are replaced. The lock on the collection itself
		/// serializes this with any other code that locks the same collection.
		/// </summary>
		internal override void CopyCalculatedAppointmentViewInfosToCellContainer(AppointmentViewInfoCollection appointmentViewInfos, SchedulerViewCellContainer cellContainer) {
			lock(cellContainer.AppointmentViewInfos) {
				cellContainer.AppointmentViewInfos.ForEach(x => x.Dispose());
				cellContainer.AppointmentViewInfos.Clear();
				cellContainer.AppointmentViewInfos.AddRange(appointmentViewInfos);
			}
		}
		/// <summary>
		/// ShouldCalculatedLayout reads this flag back for the same container.
		/// </summary>
		internal override void AfterCalculated(SchedulerViewCellContainer cellContainer) {
			cellContainer.IsCalculated = true;
		}
		protected override AppointmentContentLayoutCalculator CreateAppointmentContentLayoutCalculator() {
			return new TimelineViewAppointmentContentLayoutCalculator(ViewInfo, Painter);
		}
		internal override bool ShouldCalculatedLayout(SchedulerViewCellContainer cellContainer) {
			return cellContainer.IsCalculated;
		}
		protected override AppointmentViewInfo CreateAppointmentViewInfo(Appointment appointment, TimeZoneHelper timeZoneHelper) {
			return new TimeLineAppointmentViewInfo(appointment, timeZoneHelper);
		}
		protected override Rectangle CalculateViewInfoBounds(AppointmentLayoutInfo appointmentLayoutInfo, CellContainerLayoutInfo cellContainerLayoutInfo) {
			SchedulerViewCellContainer cellContainer = cellContainerLayoutInfo.CellContainer;
			return CalculateViewInfoBoundsCore(appointmentLayoutInfo, cellContainer, cellContainerLayoutInfo.MaxAppointmentPosition);
		}
		/// <summary>
		/// forceRelative makes the result relative to the start cell's top rather than absolute;
		/// the same holds for CalculateBottomPosition.
		/// </summary>
		internal double? CalculateTopPosition(AppointmentLayoutInfo layoutInfo, SchedulerViewCellContainer cellContainer, int maxPosition) {
			return CalculateViewInfoBoundsCore(layoutInfo, cellContainer, maxPosition, true).Top;
		}
		internal double? CalculateBottomPosition(AppointmentLayoutInfo layoutInfo, SchedulerViewCellContainer cellContainer, int maxPosition) {
			return CalculateViewInfoBoundsCore(layoutInfo, cellContainer, maxPosition, true).Bottom;
		}
		/// <summary>
		/// Top and bottom borders are always set. A left or right border is drawn only when the
		/// appointment starts or ends inside the visible interval, so an appointment cut off at an
		/// edge shows no border on that side.
		/// </summary>
		protected override void CalculateViewInfoBorders(AppointmentLayoutInfo appointmentLayoutInfo, AppointmentViewInfo viewInfo) {
			bool hasBorders = ShouldShowBorders(viewInfo);
			viewInfo.HasTopBorder = true;
			viewInfo.HasBottomBorder = true;
			viewInfo.HasLeftBorder = hasBorders && appointmentLayoutInfo.Appointment.Start >= TimelineView.InnerVisibleIntervals.Start;
			viewInfo.HasRightBorder = hasBorders && appointmentLayoutInfo.Appointment.End <= TimelineView.InnerVisibleIntervals.End;
		}
		/// <summary>
		/// When cancellation is requested, the base step is skipped as well.
		/// </summary>
		protected override void AfterFinalLayoutCalculation() {
			if (ViewInfo.CancellationToken.IsCancellationRequested)
				return;
			if(ViewInfo.ShouldShowContainerScrollBar())
				TimelineView.ThreadManager.WhenAllRunningThreadsFinish(vi => vi.UpdateContainerScrollBars(), TimelineView.ViewInfo);
			base.AfterFinalLayoutCalculation();
		}
		/// <summary>
		/// Numbers in buttons with a scroll bar use the scroll-container calculator, given the
		/// intermediate maximum position. Numbers without a scroll bar use the stretched
		/// calculator, and every other case uses the plain one. A null result becomes an empty
		/// collection.
		/// </summary>
		internal override MoreButtonCollection CreateMoreButtons(AppointmentViewInfoCollection appointmentViewInfos, AppointmentLayoutInfoCollection intermediateViewInfos, SchedulerViewCellContainer cellContainer) {
			MoreButtonsCalculatorBase<IAppointmentLayoutInfo> calculator = null;
			if (ViewInfo.ShowNumbersInMoreButtons) {
				if (ViewInfo.ShouldShowContainerScrollBar())
					calculator = new TimelineViewScrollContainerMoreButtonsCalculator(ViewInfo, this, intermediateViewInfos.MaxPosition);
				else
					calculator = new TimelineViewStretchedMoreButtonsCalculator(ViewInfo);
			}
			if (calculator == null)
				calculator = new TimelineViewMoreButtonsCalculator(ViewInfo);
			MoreButtonCollection ret;
			if (calculator != null)
				ret = calculator.CreateMoreButtons(intermediateViewInfos, cellContainer);
			else
				ret = new MoreButtonCollection();
			return ret ?? new MoreButtonCollection();
		}
		/// <summary>
		/// Horizontal example without snapping: start cell X=100, width 80, StartCellOffset 0.25
		/// gives left=120; end cell X=180, width 80, EndCellOffset 0.5 gives right=220. Vertical
		/// example: a row height of 20 plus an offset of 2 gives 22 per row, so Position 2 with
		/// Span 1 gives top=Top+44 and bottom=Top+66-2.
		/// </summary>
		Rectangle CalculateViewInfoBoundsCore(AppointmentLayoutInfo layoutInfo, SchedulerViewCellContainer cellContainer, int maxPosition, bool forceRelative = false) {
			SchedulerViewCellBase cell = cellContainer.Cells[layoutInfo.StartCellIndex];
			SchedulerViewCellBase endCell = cellContainer.Cells[layoutInfo.EndCellIndex];
			int minTop = cell.ContentBounds.Y + cell.TopBorderBounds.Height;
			// In relative mode the cell's own Y is subtracted, so the top is measured from the
			// cell.
			if (cellContainer.AppointmentLayoutMode == AppointmentLayoutMode.Relative || forceRelative)
				minTop -= ((GraphicsInfoArgs)cell).Bounds.Y;
			Rectangle containerBounds = new Rectangle(cell.ContentBounds.X, minTop, cell.ContentBounds.Width, cell.ContentBounds.Height);
			Rectangle endContainerBounds = new Rectangle(endCell.ContentBounds.X, minTop, endCell.ContentBounds.Width, endCell.ContentBounds.Height);
			AppointmentSnapToCellsMode snapToCellsMode = ViewInfo.AppointmentDisplayOptions.SnapToCellsMode;
			bool snapToCells = snapToCellsMode == AppointmentSnapToCellsMode.Always || snapToCellsMode == AppointmentSnapToCellsMode.Auto;
			int startOffset = 0;
			int endOffset = 0;
			// Padding and border widths are added only when the appointment starts exactly at its
			// cell's start (offset 0) or ends exactly at its cell's end (offset 1).
			if (snapToCells) {
				if (layoutInfo.StartCellOffset == 0)
					startOffset = Painter.LeftPadding + cell.LeftBorderBounds.Width;
				if (layoutInfo.EndCellOffset == 1)
					endOffset = Painter.RightPadding + endCell.RightBorderBounds.Width;
			}
			int left = containerBounds.Left + startOffset + (int)Math.Round(containerBounds.Width * layoutInfo.StartCellOffset);
			int right = endContainerBounds.Left - endOffset + (int)Math.Round(endContainerBounds.Width * layoutInfo.EndCellOffset);
			// Both edges go through the painter's coordinate converter against the rectangle of
			// their own cell.
			left = Painter.CoordConverter.Transform(containerBounds, left, containerBounds.Top).X;
			right = Painter.CoordConverter.Transform(endContainerBounds, right, endContainerBounds.Bottom).X;
			int top = containerBounds.Top + Painter.TopPadding;
			// Math.Max keeps the height from going negative when the paddings exceed the cell
			// height.
			Rectangle bounds = RectUtils.CreateRectangle(left, top, right, Math.Max(top, endContainerBounds.Bottom - Painter.BottomPadding));
			double appointmentViewInfoHeight = AppointmentViewInfoHeight + AppointmentOffset;
			double span = layoutInfo.Span;
			// GrowAndShrink divides the whole height among maxPosition rows. The other mode
			// stretches only when at least maxPosition rows fit, and trims the span if less than
			// 0.99 of a row would remain past the last fitting row.
			if (StretchAppointments) {
				if (StretchAppointmentsMode == StretchAppointmentsMode.GrowAndShrink)
					appointmentViewInfoHeight = bounds.Height / maxPosition;
				else {
					int actualMaxPosition = CalculateAppointmentMaxIndex(containerBounds.Height) + 1;
					if (actualMaxPosition >= maxPosition)
						appointmentViewInfoHeight = (double)bounds.Height / maxPosition;
					if (actualMaxPosition - layoutInfo.Position - span < 0.99)
						span = actualMaxPosition - layoutInfo.Position;
				}
			}
			top = bounds.Top + (int)(layoutInfo.Position * appointmentViewInfoHeight);
			int bottom = bounds.Top + (int)((layoutInfo.Position + span) * appointmentViewInfoHeight) - AppointmentOffset;
			// The bottom is clamped so that it never lies above the top.
			return Rectangle.FromLTRB(bounds.Left, top, bounds.Right, Math.Max(top, bottom));
		}
		/// <summary>
		/// Always true, so the border decision rests only on the visible-interval comparisons.
		/// </summary>
		bool ShouldShowBorders(AppointmentViewInfo viewInfo) {
			return true;
		}
	}
	#endregion
}
