/*
 * Moves already laid-out appointment geometry by subtracting a fixed X/Y delta. CreateShifter
 * picks a concrete shifter by testing the container's runtime type. ShiftAppointmentViewInfoBounds
 * then shifts, for each appointment, its own bounds, its border bounds, its item bounds and cached
 * skin element bounds, and lets the subclass shift status items. Empty rectangles keep their empty
 * value throughout.
 */
using System.Drawing;
using CYMENEX.XtraScheduler.Drawing.Month;
using CYMENEX.XtraScheduler.Drawing.Timeline;
using CYMENEX.XtraScheduler.Drawing.Year;
using CYMENEX.XtraScheduler.Drawing.DayView;
using CYMENEX.Utils.Html.ViewInfo;

namespace CYMENEX.XtraScheduler.Drawing {
	#region ViewBaseItemsBoundsShifter
	public abstract class ViewBaseItemsBoundsShifter {
		readonly AppointmentViewInfoCollection appointmentViewInfos;
		readonly int shiftDeltaX;
		readonly int shiftDeltaY;
		#region Static Members

		/// <summary>
		/// The type tests run in a fixed order and the first successful cast wins. Any other
		/// container type yields null, so callers must check the result.
		/// </summary>
		public static ViewBaseItemsBoundsShifter CreateShifter(SchedulerViewCellContainer viewInfo) {
			DayViewColumn dayViewColumn = viewInfo as DayViewColumn;
			if (dayViewColumn != null)
				return new DayViewAppointmentViewInfoBoundsShifter(dayViewColumn);
			AllDayAreaScrollContainer allDayContainer = viewInfo as AllDayAreaScrollContainer;
			if (allDayContainer != null)
				return new DayViewAllDayAppointmentViewInfoBoundsShifter(allDayContainer);
			MonthSingleWeekViewInfo monthContainer = viewInfo as MonthSingleWeekViewInfo;
			if (monthContainer != null)
				return new MonthViewAppointmentViewInfoBoundsShifter(monthContainer);
			YearHorizontalMonthViewInfo yearContainer = viewInfo as YearHorizontalMonthViewInfo;
			if (yearContainer != null)
				return new YearViewAppointmentViewInfoBoundsShifter(yearContainer);
			TimelineBase timelineViewInfo = viewInfo as TimelineBase;
			if (timelineViewInfo != null)
				return new TimelineAppointmentViewInfoBoundsShifter(timelineViewInfo);
			return null;
		}
		#endregion

		protected ViewBaseItemsBoundsShifter(AppointmentViewInfoCollection appointmentViewInfos, int shiftDeltaX, int shiftDeltaY) {
			this.appointmentViewInfos = appointmentViewInfos;
			this.shiftDeltaX = shiftDeltaX;
			this.shiftDeltaY = shiftDeltaY;
		}

		protected abstract void ShiftStatusItemsBounds(AppointmentViewInfo aptViewInfo);

		public void ShiftAppointmentViewInfoBounds() {
			// A zero delta on both axes leaves everything untouched.
			if ((shiftDeltaX == 0 && shiftDeltaY == 0))
				return;
			foreach (AppointmentViewInfo info in appointmentViewInfos) {
				ShiftAppointmentBounds(info);
				ShiftBordersBounds(info);
				ShiftItemsBounds(info);
				ShiftCacheElementsBounds(info.CachedSkinElementInfos);
			}
		}
		/// <summary>
		/// Buttons with empty Bounds are skipped, including their ContentBounds. A null array
		/// throws when foreach starts.
		/// </summary>
		public void ShiftMoreButtonsBounds(MoreButton[] moreButtons) {
			foreach (MoreButton button in moreButtons) {
				if (!button.Bounds.IsEmpty) {
					button.Bounds = Shift(button.Bounds);
					button.ContentBounds = Shift(button.ContentBounds);
				}
			}
		}
		/// <summary>
		/// Offsets by the negated deltas, and empty rectangles are returned unchanged. Example:
		/// (10,20) with delta (5,-3) becomes (5,23).
		/// </summary>
		protected Rectangle Shift(Rectangle rectangle) {
			if (!rectangle.IsEmpty) {
				rectangle.Offset(-shiftDeltaX, -shiftDeltaY);
				return rectangle;
			}
			return rectangle;
		}
		protected virtual void ShiftAppointmentBounds(AppointmentViewInfo aptViewInfo) {
			aptViewInfo.Bounds = Shift(aptViewInfo.Bounds);
			aptViewInfo.InnerBounds = Shift(aptViewInfo.InnerBounds);
			// The HTML element is optional, and its bounds are shifted only when set.
			if (aptViewInfo.HtmlElement != null && aptViewInfo.HtmlElement.ViewInfo.Bounds != Rectangle.Empty)
				aptViewInfo.HtmlElement.ViewInfo.Bounds = Shift(aptViewInfo.HtmlElement.ViewInfo.Bounds);
		}
		private void ShiftCacheElementsBounds(AppointmentViewInfoSkinElementInfoCache cachedSkinElementInfos) {
			if (cachedSkinElementInfos == null)
				return;
			if (cachedSkinElementInfos.Content != null)
				cachedSkinElementInfos.Content.Bounds = Shift(cachedSkinElementInfos.Content.Bounds);
			if (cachedSkinElementInfos.LeftBorder != null)
				cachedSkinElementInfos.LeftBorder.Bounds = Shift(cachedSkinElementInfos.LeftBorder.Bounds);
			if (cachedSkinElementInfos.RightBorder != null)
				cachedSkinElementInfos.RightBorder.Bounds = Shift(cachedSkinElementInfos.RightBorder.Bounds);
		}
		/// <summary>
		/// Generic items are shifted first, then the abstract hook handles status items for the
		/// specific view.
		/// </summary>
		void ShiftItemsBounds(AppointmentViewInfo aptViewInfo) {
			foreach (ViewInfoItem item in aptViewInfo.Items) {
				item.Bounds = Shift(item.Bounds);
			}
			ShiftStatusItemsBounds(aptViewInfo);
		}
		void ShiftBordersBounds(AppointmentViewInfo aptViewInfo) {
			// A border whose Y is int.MinValue or int.MaxValue is left alone, so the offset cannot
			// wrap it around. For example, int.MaxValue shifted by a delta of -1 would become
			// int.MinValue in unchecked arithmetic. Only Y is tested, not X.
			if (aptViewInfo.LeftBorderBounds.Y != int.MaxValue && aptViewInfo.LeftBorderBounds.Y != int.MinValue) {
				aptViewInfo.LeftBorderBounds = Shift(aptViewInfo.LeftBorderBounds);
			}
			if (aptViewInfo.TopBorderBounds.Y != int.MaxValue && aptViewInfo.TopBorderBounds.Y != int.MinValue) {
				aptViewInfo.TopBorderBounds = Shift(aptViewInfo.TopBorderBounds);
			}
			if (aptViewInfo.RightBorderBounds.Y != int.MaxValue && aptViewInfo.RightBorderBounds.Y != int.MinValue) {
				aptViewInfo.RightBorderBounds = Shift(aptViewInfo.RightBorderBounds);
			}
			if (aptViewInfo.BottomBorderBounds.Y != int.MaxValue && aptViewInfo.BottomBorderBounds.Y != int.MinValue) {
				aptViewInfo.BottomBorderBounds = Shift(aptViewInfo.BottomBorderBounds);
			}
		}
	}
	#endregion
}
