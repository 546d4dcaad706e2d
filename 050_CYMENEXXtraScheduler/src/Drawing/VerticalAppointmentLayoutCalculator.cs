/*
 * Builds the day view's up and down more buttons and decides where they are drawn and which view
 * start each one targets. During layout, AddUpMoreButton and AddDownMoreButton replace slot 0 (up)
 * and slot 1 (down) of a cells info's MoreButtons when ShouldUpdateMoreButton allows it. Each
 * target is the visible interval start plus a row's start time. After final layout, unless the
 * view shows buttons on each column, every button is merged into at most one up and one down
 * button. Each merged button has no resource and takes its interval from the first or last cell of
 * the first cell container.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;

using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.XtraScheduler.Internal.Implementations;

using CYMENEX.Utils.ObjectModel;
using CYMENEX.XtraScheduler.Drawing.Layout;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.XtraScheduler.Drawing {
	#region VerticalAppointmentLayoutCalculator (abstract class)
	public abstract class VerticalAppointmentLayoutCalculator : VerticalAppointmentLayoutCalculatorBase {
		protected VerticalAppointmentLayoutCalculator(DayViewInfo viewInfo, 
			AppointmentContentLayoutCalculator contentCalculator, GraphicsCache cache, 
			AppointmentPainter painter)
			: base(viewInfo, contentCalculator, cache, painter) {
		}
		protected internal DayViewInfo ViewInfo { get { return (DayViewInfo)base.ViewInfo; } }
		protected internal DayView View { get { return ViewInfo.View; } }
		/// <summary>
		/// The base layout runs first, so filtering sees the complete list of buttons that layout
		/// produced.
		/// </summary>
		protected override void AfterFinalLayoutCalculation(VisuallyContinuousCellsInfoCollection cellsInfos,
			AppointmentsLayoutResult layoutResult) {
			base.AfterFinalLayoutCalculation(cellsInfos, layoutResult);
			FilterMoreButtons(layoutResult);
		}
		protected internal virtual void FilterMoreButtons(AppointmentsLayoutResult layoutResult) {
			MoreButtonCollection filteredButtons = GetFilteredMoreButtons(layoutResult.MoreButtons);
			layoutResult.MoreButtons = filteredButtons;
		}
		protected internal virtual MoreButtonCollection GetFilteredMoreButtons(MoreButtonCollection moreButtons) {
			// In per-column mode the collection is returned unchanged, so every column keeps its
			// own pair.
			if (View.ShowMoreButtonsOnEachColumn) 
				return moreButtons;
			return GetFilteredMoreButtonsCore(moreButtons);
		}
		/// <summary>
		/// The result holds at most two buttons, up before down; a direction with no buttons yields
		/// MoreButton.Empty, which is left out.
		/// </summary>
		protected internal virtual MoreButtonCollection GetFilteredMoreButtonsCore(MoreButtonCollection moreButtons) {
			MoreButtonCollection filteredButtons = new MoreButtonCollection();
			MoreButton upMoreButton = GetUpMoreButton(moreButtons);
			MoreButton downMoreButton = GetDownMoreButton(moreButtons);
			if (!Object.ReferenceEquals(upMoreButton, MoreButton.Empty))
				filteredButtons.Add(upMoreButton);
			if (!Object.ReferenceEquals(downMoreButton, MoreButton.Empty))
				filteredButtons.Add(downMoreButton);
			RecalcMoreButtonsProperties(filteredButtons);
			return filteredButtons;
		}
		protected internal virtual MoreButton GetUpMoreButton(MoreButtonCollection moreButtons) {
			MoreButtonCollection filteredUpButtons = FilterUpMoreButtons(moreButtons);
			// Of all up buttons, the one with the latest target is kept. For example, targets of
			// 09:00 and 10:30 keep the 10:30 button.
			MoreButton maxViewTimeUpButton = FindMaxViewTimeButton(filteredUpButtons);
			// The kept button's count becomes the total over every up button, so one merged button
			// reports all hidden appointments above. This changes the chosen button object itself.
			maxViewTimeUpButton.AppointmentCount = filteredUpButtons.Sum(x => x.AppointmentCount);
			return maxViewTimeUpButton;
		}
		protected internal virtual MoreButton GetDownMoreButton(MoreButtonCollection moreButtons) {
			MoreButtonCollection filteredDownButtons = FilterDownMoreButtons(moreButtons);
			// The down button with the earliest target is kept. Unlike the up button, its
			// AppointmentCount is not summed here.
			return FindMinViewTimeButton(filteredDownButtons);
		}
		protected internal virtual MoreButtonCollection FilterUpMoreButtons(MoreButtonCollection moreButtons) {
			return FilterMoreButtons(moreButtons, true);
		}
		protected internal virtual MoreButtonCollection FilterDownMoreButtons(MoreButtonCollection moreButtons) {
			return FilterMoreButtons(moreButtons, false);
		}
		/// <summary>
		/// Keeps the input order, so ties in the min/max search resolve by position.
		/// </summary>
		protected internal virtual MoreButtonCollection FilterMoreButtons(MoreButtonCollection moreButtons, bool goUp) {
			MoreButtonCollection result = new MoreButtonCollection();
			int count = moreButtons.Count;
			for (int i = 0; i < count; i++) {
				MoreButton moreButton = moreButtons[i];
				if (moreButton.DirectionUp == goUp)
					result.Add(moreButton);
			}
			return result;
		}
		protected internal virtual MoreButton FindMaxViewTimeButton(MoreButtonCollection moreButtons) {
			int count = moreButtons.Count;
			if (count == 0)
				return MoreButton.Empty;
			MoreButton result = moreButtons[0];
			for (int i = 1; i < count; i++) {
				result = GetMaxViewTimeButton(result, moreButtons[i]);
			}
			return result;
		}
		protected internal virtual MoreButton FindMinViewTimeButton(MoreButtonCollection moreButtons) {
			int count = moreButtons.Count;
			if (count == 0)
				return MoreButton.Empty;
			MoreButton result = moreButtons[0];
			for (int i = 1; i < count; i++) {
				result = GetMinViewTimeButton(result, moreButtons[i]);
			}
			return result;
		}
		protected internal virtual MoreButton GetMaxViewTimeButton(MoreButton button1, MoreButton button2) {
			// The comparison is strict, so on equal ticks button2 wins. Over a fold, the later
			// button in the collection is then kept.
			if (button1.TargetViewStart.Ticks > button2.TargetViewStart.Ticks)
				return button1;
			else
				return button2;
		}
		protected internal virtual MoreButton GetMinViewTimeButton(MoreButton button1, MoreButton button2) {
			// Strict here too: equal targets keep the later button.
			if (button1.TargetViewStart.Ticks < button2.TargetViewStart.Ticks)
				return button1;
			else
				return button2;
		}
		protected internal virtual void RecalcMoreButtonsProperties(MoreButtonCollection moreButtons) {
			int count = moreButtons.Count;
			for (int i = 0; i < count; i++) {
				// Resource is cleared because a merged button stands for several columns.
				moreButtons[i].Resource = ResourceBase.Empty;
				RecalcMoreButtonInterval(moreButtons[i]);
			}
		}
		protected internal virtual void RecalcMoreButtonInterval(MoreButton moreButton) {
			// Needs at least one cell container with at least one cell; with zero cells the down
			// branch would index -1.
			SchedulerViewCellBaseCollection cells = ViewInfo.CellContainers[0].Cells;
			int count = cells.Count;
			if (moreButton.DirectionUp) {
				moreButton.Interval = cells[0].Interval;
				return;
			}
			else {
				moreButton.Interval = cells[count - 1].Interval;
			}
		}
		protected internal override void AddUpMoreButton(IVisuallyContinuousCellsInfo cellsInfo,
			AppointmentIntermediateViewInfo intermediateResult) {
			DayViewVisuallyContinuousCellsInfo realCellsInfo = (DayViewVisuallyContinuousCellsInfo)cellsInfo;
			// With more buttons turned off nothing is written, so slot 0 keeps whatever it held.
			if (!View.ShowMoreButtons)
				return;
			// The up target starts the view at the first row that holds the appointment.
			DateTime targetViewStart = CalculateTargetViewStart(realCellsInfo, intermediateResult.FirstCellIndex);
			MoreButton currentButton = cellsInfo.MoreButtons[0];
			if (ShouldUpdateMoreButton(currentButton, targetViewStart)) {
				cellsInfo.MoreButtons[0] = CreateUpMoreButton(realCellsInfo, targetViewStart);
			}
		}
		protected internal override void AddDownMoreButton(IVisuallyContinuousCellsInfo cellsInfo,
			AppointmentIntermediateViewInfo intermediateResult) {
			DayViewVisuallyContinuousCellsInfo realCellsInfo = (DayViewVisuallyContinuousCellsInfo)cellsInfo;
			if (!View.ShowMoreButtons)
				return;
			// Picks a start row so that the appointment's last row ends up as the last visible
			// row. For example, LastCellIndex 30 with rows 10..19 visible gives 30 - 9 = 21. A
			// negative result is clamped to row 0.
			int startCellIndexCandidate =
				intermediateResult.LastCellIndex - (realCellsInfo.LastVisibleCellIndex - realCellsInfo.FirstVisibleCellIndex);
			int startCellIndex = startCellIndexCandidate < 0 ? 0 : startCellIndexCandidate;
			DateTime targetViewStart = CalculateTargetViewStart(realCellsInfo, startCellIndex);
			MoreButton currentButton = cellsInfo.MoreButtons[1];
			if (ShouldUpdateMoreButton(currentButton, targetViewStart)) {
				cellsInfo.MoreButtons[1] = CreateDownMoreButton(realCellsInfo, targetViewStart);
			}
		}
		protected internal virtual DateTime CalculateTargetViewStart(DayViewVisuallyContinuousCellsInfo cellsInfo, int firstVisibleCellIndex) {
			// Rows carry time-of-day offsets, and these are added to the start of the visible
			// intervals. A row starting at 08:30 therefore targets 08:30 on that first visible
			// day.
			TimeSpan cellStartTime = cellsInfo.Rows[firstVisibleCellIndex].Interval.Start;
			return ViewInfo.VisibleIntervals.Start.Add(cellStartTime);
		}
		protected internal virtual MoreButton CreateUpMoreButton(DayViewVisuallyContinuousCellsInfo cellsInfo, DateTime targetViewStart) {
			MoreButton moreButton = ViewInfo.CreateMoreButton();
			moreButton.DirectionUp = true;
			moreButton.Bounds = CalculateUpMoreButtonBounds(cellsInfo);
			// The interval is cloned, so later changes to the button do not touch the cell's
			// interval.
			moreButton.Interval = cellsInfo.VisibleCells[cellsInfo.FirstVisibleCellIndex].Interval.Clone(false);
			moreButton.TargetViewStart = targetViewStart;
			moreButton.Resource = cellsInfo.Resource;
			return moreButton;
		}
		protected internal virtual MoreButton CreateDownMoreButton(DayViewVisuallyContinuousCellsInfo cellsInfo, DateTime viewStart) {
			MoreButton moreButton = ViewInfo.CreateMoreButton();
			moreButton.DirectionUp = false;
			moreButton.Bounds = CalculateDownMoreButtonBounds(cellsInfo);
			// When there is no visible last cell (index below zero), the interval set by
			// CreateMoreButton is kept.
			if (cellsInfo.LastVisibleCellIndex >= 0)
				moreButton.Interval = cellsInfo.VisibleCells[cellsInfo.LastVisibleCellIndex].Interval.Clone(false);
			moreButton.TargetViewStart = viewStart;
			moreButton.Resource = cellsInfo.Resource;
			return moreButton;
		}
		protected internal virtual Rectangle CalculateUpMoreButtonBounds(IVisuallyContinuousCellsInfo cellsInfo) {
			Rectangle parent = CalculateMoreButtonAvailableBounds(cellsInfo);
			// Sits in the top-right corner of the available area, 1 pixel in from the right and 2
			// pixels down. CoordConverter then maps it relative to that parent rectangle.
			Rectangle rect = new Rectangle(parent.Right - MoreButtonSize.Width - 1, parent.Top + 2, MoreButtonSize.Width, MoreButtonSize.Height);
			return CoordConverter.Transform(parent, rect);
		}
		protected internal virtual Rectangle CalculateDownMoreButtonBounds(IVisuallyContinuousCellsInfo cellsInfo) {
			Rectangle parent = CalculateMoreButtonAvailableBounds(cellsInfo);
			// Mirrors the up button at the bottom-right corner, 2 pixels above the bottom edge.
			Rectangle rect = new Rectangle(parent.Right - MoreButtonSize.Width - 1, parent.Bottom - MoreButtonSize.Height - 2,
				MoreButtonSize.Width, MoreButtonSize.Height);
			return CoordConverter.Transform(parent, rect);
		}
		protected internal virtual Rectangle CalculateMoreButtonAvailableBounds(IVisuallyContinuousCellsInfo cellsInfo) {
			if (ViewInfo.View.ShowMoreButtonsOnEachColumn)
				return CalculateMoreButtonBoundsAtColumn(cellsInfo);
			else
				return CalculateMoreButtonBoundsAtTimeRuler();
		}
		protected internal virtual Rectangle CalculateMoreButtonBoundsAtColumn(IVisuallyContinuousCellsInfo cellsInfo) {
			Rectangle firstRect = cellsInfo.FirstVisibleCellDisplayBounds;
			// Spans the column's width, from the first visible cell's top down to the bottom of
			// the scroll container. The button therefore follows the visible part of the column
			// and not the full cell range.
			return Rectangle.FromLTRB(firstRect.Left, firstRect.Top, firstRect.Right,
				cellsInfo.ScrollContainer.Bounds.Bottom);
		}
		protected internal virtual Rectangle CalculateMoreButtonBoundsAtTimeRuler() {
			DayViewInfo viewInfo = ViewInfo;
			// The strip is the button width plus 4 pixels, leaving room for the 1-pixel right
			// inset.
			int size = 4 + MoreButtonSize.Width;
			Rectangle cellsBounds = viewInfo.CellsPreliminaryLayoutResult.RowsBounds;
			int borderWidth = viewInfo.GapBetweenLeftTimeRulerAndCellsAreaBounds.Width;
			// With no left time ruler, the strip is taken inside the left edge of the cell rows.
			// Otherwise it is placed just left of the cells, past the gap between the ruler and
			// the cells area, and it covers the full row height.
			if (viewInfo.GetFirstTimeRuler(TimeRulerHorizontalAlignment.Left) == null)
				return CoordConverter.Transform(cellsBounds, RectUtils.GetLeftSideRect(cellsBounds, size));
			else
				return CoordConverter.Transform(cellsBounds, new Rectangle(cellsBounds.Left - size - borderWidth, cellsBounds.Top, size, cellsBounds.Height));
		}
	}
	#endregion
}
