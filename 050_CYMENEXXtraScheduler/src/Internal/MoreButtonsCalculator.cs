/*
 * Builds the "more" buttons that point to appointments outside the visible part of a cell
 * container. The generic base measures a minimum button size once, and it sizes a single downward
 * button inside one cell from its text plus skin padding. The day-view calculator scans the
 * intermediate appointment layouts for the ones ending above the first visible cell or starting
 * below the last one. For each direction that has any, it creates a button whose target view start
 * scrolls to the nearest hidden appointment. Day-view buttons sit either in each column or beside
 * the left time ruler, depending on the view settings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.Skins;
using CYMENEX.XtraScheduler.Native;

namespace CYMENEX.XtraScheduler.Internal {
	#region MoreButtonsCalculator
	abstract class MoreButtonsCalculator : MoreButtonsCalculatorBase<IAppointmentLayoutInfo> {
		protected MoreButtonsCalculator(SchedulerViewInfoBase viewInfo)
			:base(viewInfo) {
		}
	}
	#endregion
	#region MoreButtonsCalculatorBase<T>
	abstract class MoreButtonsCalculatorBase<T> {
		#region Fields
		/// <summary>
		/// Measured once in the constructor and used as the minimum width and height of every
		/// button.
		/// </summary>
		Size moreButtonSize;
		SchedulerViewInfoBase viewInfo;
		#endregion
		protected MoreButtonsCalculatorBase(SchedulerViewInfoBase viewInfo) {
			Guard.ArgumentNotNull(viewInfo, "viewInfo");
			this.viewInfo = viewInfo;
			this.moreButtonSize = this.viewInfo.CalculateMoreButtonMinSize();
		}
		#region Properties
		protected SchedulerViewInfoBase ViewInfo { get { return viewInfo; } }
		protected SchedulerCoordConverter CoordConverter { get { return ViewInfo.Painter.CoordConverter; } }
		protected Size MoreButtonSize { get { return moreButtonSize; } }
		protected AppointmentPainter Painter { get { return ViewInfo.Painter.AppointmentPainter; } }
		protected bool IsRightToLeft { get { return Painter.IsRightToLeft; } }
		#endregion
		public abstract MoreButtonCollection CreateMoreButtons(IList<T> intermediateResult, SchedulerViewCellContainer cellContainer);
		/// <summary>
		/// Creates a downward button that carries the hidden-appointment count, a copy of the
		/// cell's interval and the cell's resource, then lays it out inside that cell.
		/// </summary>
		internal MoreButton CreateMoreButton(SchedulerViewCellBase cell, DateTime viewStart, AppointmentLayoutMode layoutMode, int invisibleAppointmentCount) {
			MoreButton result = ViewInfo.CreateMoreButton();
			result.AppointmentCount = invisibleAppointmentCount;
			result.Interval = cell.Interval.Clone(false);
			result.Resource = cell.Resource;
			result.DirectionUp = false;
			result.TargetViewStart = viewStart;
			CalculateMoreButtonLayout(result, cell, layoutMode);
			return result;
		}
		/// <summary>
		/// Width is the larger of the minimum width and the text width plus padding, e.g. minimum
		/// 20 with text 30 and padding 8 gives 38, and it is capped at the cell width minus the
		/// painter's right padding. In Relative mode y becomes 0, so the bounds are relative to the
		/// cell's top. The button sits one pixel above the cell bottom, shifted by the painter
		/// offset when it has content.
		/// </summary>
		internal virtual void CalculateMoreButtonLayout(MoreButton moreButton, SchedulerViewCellBase cell, AppointmentLayoutMode layoutMode) {
			int y = cell.Bounds.Y;
			if (layoutMode == AppointmentLayoutMode.Relative)
				y -= cell.Bounds.Y;
			Rectangle availableBounds = new Rectangle(cell.Bounds.X, y, cell.Bounds.Width, cell.Bounds.Height);
			Size minButtonSize = MoreButtonSize;
			Size buttonContentSize = CalculateMoreButtonContentSize(GraphicsCachePool.GetCache(ViewInfo.ScaleDPI, ViewInfo?.View?.Control?.DirectXProvider?.DirectXPaint), moreButton, availableBounds);
			MoreButtonPainter moreButtonPainter = ViewInfo.Painter.MoreButtonPainter;
			SkinPaddingEdges padding = moreButtonPainter.ContentPadding;
			Point offset = (moreButton.HasContent) ? moreButtonPainter.Offset : Point.Empty;
			int width = Math.Max(minButtonSize.Width, buttonContentSize.Width + padding.Width);
			int height = Math.Max(minButtonSize.Height, buttonContentSize.Height + padding.Height);
			int gclientBoundsLeft = availableBounds.Left;
			int gclientBoundsRight = availableBounds.Right - Painter.RightPadding;
			// Left to right, the button is aligned to the right edge but kept from crossing the
			// cell's left edge; right to left, it starts at the smaller of the two edges minus the
			// offset.
			int x = (IsRightToLeft) ? Math.Min(gclientBoundsRight, gclientBoundsLeft) - offset.X : Math.Max(gclientBoundsLeft, gclientBoundsRight - width) + offset.X;
			int buttonWidth = Math.Min(width, gclientBoundsRight - gclientBoundsLeft);
			int buttonY = availableBounds.Bottom - height - 1 + offset.Y;
			moreButton.Bounds = new Rectangle(x, buttonY, buttonWidth, height);
			// The content rectangle is the button rectangle inset by the skin padding on every
			// side.
			moreButton.ContentBounds = new Rectangle(x + padding.Left, buttonY + padding.Top, buttonWidth - padding.Width, height - padding.Height); 
		}
		/// <summary>
		/// Null or empty text gives Size.Empty, so the button falls back to the minimum size; other
		/// text is measured and wrapped to the available width.
		/// </summary>
		protected Size CalculateMoreButtonContentSize(GraphicsCache cache, MoreButton moreButton, Rectangle availableBounds) {
			if (string.IsNullOrEmpty(moreButton.Text))
				return Size.Empty;
			Size result = moreButton.Appearance.CalcTextSize(cache, moreButton.Text, availableBounds.Width).ToSize();
			return result;
		}
	}
	#endregion
	#region DayViewMoreButtonsCalculator
	class DayViewMoreButtonsCalculator : MoreButtonsCalculator {
		public DayViewMoreButtonsCalculator(SchedulerViewInfoBase viewInfo)
			: base(viewInfo) {
			Guard.ArgumentNotNull(viewInfo, "viewInfo");
			MoreButtonPainter moreButtonPainter = ViewInfo.Painter.MoreButtonPainter;
			// Padding is applied only when buttons are drawn in each column; the time-ruler
			// buttons use the minimum size or the bare text size.
			ContentPadding = (ViewInfo.ShowMoreButtonsOnEachColumn) ? moreButtonPainter.ContentPadding : SkinPaddingEdges.Empty;
		}
		#region Properties
		DayViewInfo ViewInfo{get { return (DayViewInfo)base.ViewInfo; }}
		SkinPaddingEdges ContentPadding { get;}
		#endregion
		/// <summary>
		/// Returns an empty collection when more buttons are turned off. Otherwise it adds an up
		/// button and then a down button, each only when a hidden appointment exists in that
		/// direction. When numbers are hidden, the count is set to 0 but the button is still
		/// created.
		/// </summary>
		public override MoreButtonCollection CreateMoreButtons(IList<IAppointmentLayoutInfo> intermediateResult, SchedulerViewCellContainer cellContainer) {
			MoreButtonCollection result = new MoreButtonCollection();
			if (!ViewInfo.View.ShowMoreButtons)
				return result;
			int upAppointmentCount;
			AppointmentLayoutInfo appointmentLayoutInfo = GetIntermediateViewInfoForUpMoreButton(intermediateResult, cellContainer.FirstVisibleIndex, out upAppointmentCount);
			if (!ViewInfo.ShowNumbersInMoreButtons)
				upAppointmentCount = 0;
			if (appointmentLayoutInfo != null)
				result.Add(CreateUpMoreButton(cellContainer, appointmentLayoutInfo, upAppointmentCount));
			int downAppointmentCount;
			AppointmentLayoutInfo appointmentLayoutInfoDown = GetIntermediateViewInfoForDownMoreButton(intermediateResult, cellContainer.LastVisibleIndex, out downAppointmentCount);
			if (!ViewInfo.ShowNumbersInMoreButtons)
				downAppointmentCount = 0;
			if (appointmentLayoutInfoDown != null)
				result.Add(CreateDownMoreButton(cellContainer, appointmentLayoutInfoDown, downAppointmentCount));
			return result;
		}
		/// <summary>
		/// Returns null at once when the first visible cell is 0, because nothing can lie above it.
		/// Among layouts ending before the first visible cell, it keeps the one with the largest
		/// StartCellIndex, the nearest one, and counts them all. Example: first visible cell 10 and
		/// layouts 2-4, 6-8 and 9-12 give 6-8 with a count of 2. On a tie the earlier layout stays.
		/// </summary>
		AppointmentLayoutInfo GetIntermediateViewInfoForUpMoreButton(IList<IAppointmentLayoutInfo> intermediateResult, int firstVisibleCellIndex, out int upAppointmentCount) {
			upAppointmentCount = 0;
			AppointmentLayoutInfo result = null;
			if (firstVisibleCellIndex == 0)
				return result;
			var layoutCol = intermediateResult.Where(aivi => ((AppointmentLayoutInfo)aivi).EndCellIndex < firstVisibleCellIndex && ((AppointmentLayoutInfo)aivi).StartCellIndex != firstVisibleCellIndex);
			foreach (AppointmentLayoutInfo intermediateViewInfo in layoutCol) {
				if (result == null || result.StartCellIndex < intermediateViewInfo.StartCellIndex)
					result = intermediateViewInfo;
				upAppointmentCount++;
			}
			return result;
		}
		/// <summary>
		/// Keeps the layout that starts after the last visible cell and has the smallest
		/// EndCellIndex, counting every layout that starts there; when cancellation is requested it
		/// returns null, so no down button appears.
		/// </summary>
		AppointmentLayoutInfo GetIntermediateViewInfoForDownMoreButton(IList<IAppointmentLayoutInfo> intermediateResult, int lasVisibleCellIndex, out int downAppointmentCount) {
			downAppointmentCount = 0;
			AppointmentLayoutInfo result = null;
			if (ViewInfo.CancellationToken.IsCancellationRequested)
				return result;
			var layoutCol = intermediateResult.Where(aivi => ((AppointmentLayoutInfo)aivi).StartCellIndex > lasVisibleCellIndex);
			foreach (AppointmentLayoutInfo intermediateViewInfo in layoutCol) {
				if (result == null || result.EndCellIndex > intermediateViewInfo.EndCellIndex)
					result = intermediateViewInfo;
				downAppointmentCount++;
			}
			return result;
		}
		MoreButton CreateUpMoreButton(SchedulerViewCellContainer cellContainer, AppointmentLayoutInfo appointmentLayoutInfo, int upAppointmentCount) {
			// Scrolling up moves to the start of the nearest hidden appointment's first cell.
			DateTime viewStart = CalculateTargetViewStart(cellContainer, appointmentLayoutInfo.StartCellIndex);
			return CreateUpMoreButton(cellContainer, viewStart, upAppointmentCount);
		}
		MoreButton CreateDownMoreButton(SchedulerViewCellContainer cellContainer, AppointmentLayoutInfo appointmentLayoutInfo, int appointmentCount) {
			// Moves the window so the appointment's end cell becomes the last visible one.
			// Example: visible cells 8..15 span 7, so an end cell of 20 gives first cell 13;
			// negative results clamp to 0.
			int firstVisibleCellIndex = appointmentLayoutInfo.EndCellIndex - (cellContainer.LastVisibleIndex - cellContainer.FirstVisibleIndex);
			DateTime viewStart = CalculateTargetViewStart(cellContainer, Math.Max(0, firstVisibleCellIndex));
			return CreateDownMoreButton(cellContainer, viewStart, appointmentCount);
		}
		DateTime CalculateTargetViewStart(SchedulerViewCellContainer cellContainer, int firstVisibleCellIndex) {
			// No range check is made here; the index must be valid for Cells.
			return cellContainer.Cells[firstVisibleCellIndex].Interval.Start;
		}
		MoreButton CreateUpMoreButton(SchedulerViewCellContainer cellContainer, DateTime viewStart, int upAppointmentCount) {
			MoreButton result = ViewInfo.CreateMoreButton();
			result.DirectionUp = true;
			result.AppointmentCount = upAppointmentCount;
			// The layout is computed before Interval is set, and the interval is copied from the
			// first visible cell only when that index is non-negative.
			CalculateUpMoreButtonLayout(cellContainer, result);
			if (cellContainer.FirstVisibleIndex >= 0)
				result.Interval = cellContainer.Cells[cellContainer.FirstVisibleIndex].Interval.Clone(false);
			result.TargetViewStart = viewStart;
			result.Resource = cellContainer.Resource;
			return result;
		}
		MoreButton CreateDownMoreButton(SchedulerViewCellContainer cellContainer, DateTime viewStart, int appointmentCount) {
			MoreButton result = ViewInfo.CreateMoreButton();
			result.DirectionUp = false;
			result.AppointmentCount = appointmentCount;
			CalculateDownMoreButtonLayout(cellContainer, result);
			if (cellContainer.LastVisibleIndex >= 0)
				result.Interval = cellContainer.Cells[cellContainer.LastVisibleIndex].Interval.Clone(false);
			result.TargetViewStart = viewStart;
			result.Resource = cellContainer.Resource;
			return result;
		}
		/// <summary>
		/// The button is placed at the top-right of the available area: x is right minus width
		/// minus 1 plus the offset X, and y is top plus 2 minus the offset Y. Both rectangles then
		/// pass through the coordinate converter relative to the available bounds.
		/// </summary>
		void CalculateUpMoreButtonLayout(SchedulerViewCellContainer cellContainer, MoreButton moreButton) {
			Rectangle availableBounds = CalculateMoreButtonAvailableBounds(cellContainer);
			Size buttonContentSize = CalculateMoreButtonContentSize(GraphicsCachePool.GetCache(ViewInfo.ScaleDPI, ViewInfo?.View?.Control?.DirectXProvider?.DirectXPaint), moreButton, availableBounds);
			MoreButtonPainter moreButtonPainter = ViewInfo.Painter.MoreButtonPainter;
			int width = Math.Max(MoreButtonSize.Width, buttonContentSize.Width + ContentPadding.Width);
			int height = Math.Max(MoreButtonSize.Height, buttonContentSize.Height + ContentPadding.Height);
			Point offset = (moreButton.HasContent) ? moreButtonPainter.Offset : Point.Empty;
			int x = availableBounds.Right - width - 1 + offset.X;
			int y = availableBounds.Top + 2 - offset.Y;
			Rectangle buttonBounds = new Rectangle(x, y, width, height);
			Rectangle contentBounds = new Rectangle(x + ContentPadding.Left, y + ContentPadding.Top, buttonBounds.Width - ContentPadding.Width, buttonBounds.Height - ContentPadding.Height);
			moreButton.Bounds = CoordConverter.Transform(availableBounds, buttonBounds);
			moreButton.ContentBounds = CoordConverter.Transform(availableBounds, contentBounds);
		}
		void CalculateDownMoreButtonLayout(SchedulerViewCellContainer cellContainer, MoreButton moreButton) {
			Rectangle availableBounds = CalculateMoreButtonAvailableBounds(cellContainer); 
			Size buttonContentSize = CalculateMoreButtonContentSize(GraphicsCachePool.GetCache(ViewInfo.ScaleDPI, ViewInfo?.View?.Control?.DirectXProvider?.DirectXPaint), moreButton, availableBounds);
			MoreButtonPainter moreButtonPainter = ViewInfo.Painter.MoreButtonPainter;
			int width = Math.Max(MoreButtonSize.Width, buttonContentSize.Width + ContentPadding.Width);
			int height = Math.Max(MoreButtonSize.Height, buttonContentSize.Height + ContentPadding.Height);
			Point offset = (moreButton.HasContent) ? moreButtonPainter.Offset : Point.Empty;
			int x = availableBounds.Right - width - 1 + offset.X;
			// The down button mirrors the up button: its bottom sits 2 pixels above the available
			// area's bottom, shifted down by the offset Y.
			int y = availableBounds.Bottom - height - 2 + offset.Y;
			Rectangle buttonBounds = new Rectangle(x, y, width, height);
			Rectangle contentBounds = new Rectangle(x + ContentPadding.Left, y + ContentPadding.Top, buttonBounds.Width - ContentPadding.Width, buttonBounds.Height - ContentPadding.Height);
			moreButton.Bounds = CoordConverter.Transform(availableBounds, buttonBounds);
			moreButton.ContentBounds = CoordConverter.Transform(availableBounds, contentBounds);
		}
		Rectangle CalculateMoreButtonAvailableBounds(SchedulerViewCellContainer cellContainer) {
			if (ViewInfo.View.ShowMoreButtonsOnEachColumn)
				return CalculateMoreButtonBoundsAtColumn(cellContainer);
			return CalculateMoreButtonBoundsAtTimeRuler();
		}
		Rectangle CalculateMoreButtonBoundsAtColumn(SchedulerViewCellContainer cellContainer) {
			// The area takes the horizontal extent of the first visible cell and runs from the top
			// of the rows area to the container's bottom.
			Rectangle firstCellScrollBounds = cellContainer.Cells[cellContainer.FirstVisibleIndex].ScrollBounds;
			Rectangle lastCellScrollBounds = cellContainer.Cells[cellContainer.LastVisibleIndex].ScrollBounds;
			Rectangle bounds = ViewInfo.CellsPreliminaryLayoutResult.RowsBounds;
			return Rectangle.FromLTRB(firstCellScrollBounds.Left, bounds.Top, firstCellScrollBounds.Right, cellContainer.Bounds.Bottom);
		}
		/// <summary>
		/// The strip is 4 pixels wider than the minimum button. Without a left time ruler it is the
		/// left edge of the rows area; otherwise it sits to the left of the rows, past the ruler
		/// gap. Example: a minimum width of 16, rows left 100 and gap 5 give x 75 and width 20.
		/// </summary>
		Rectangle CalculateMoreButtonBoundsAtTimeRuler() {
			int width = 4 + MoreButtonSize.Width;
			Rectangle bounds = ViewInfo.CellsPreliminaryLayoutResult.RowsBounds;
			int gap = ViewInfo.GapBetweenLeftTimeRulerAndCellsAreaBounds.Width;
			if (ViewInfo.GetFirstTimeRuler(TimeRulerHorizontalAlignment.Left) == null)
				return CoordConverter.Transform(bounds, RectUtils.GetLeftSideRect(bounds, width));
			return CoordConverter.Transform(bounds, new Rectangle(bounds.Left - width - gap, bounds.Top, width, bounds.Height));
		}
	} 
	#endregion
}
