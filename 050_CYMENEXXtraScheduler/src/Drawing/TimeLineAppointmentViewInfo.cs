/*
 * Appointment view info for timeline rows: it reports every appointment as spanning more than a
 * day, keeps percent-complete bounds and color in its own fields, and maps layout bounds to screen
 * bounds by applying the scroll container's vertical scroll.
 */
namespace CYMENEX.XtraScheduler.Drawing {
	using System.Drawing;
	using CYMENEX.XtraScheduler.Drawing.Internal;

	public class TimeLineAppointmentViewInfo : HorizontalAppointmentViewInfo {
		Rectangle progressBounds;
		Color progressColor;
		public TimeLineAppointmentViewInfo(CYMENEX.XtraScheduler.Appointment appointment, TimeZoneHelper timeZoneEngine)
			: base(appointment, timeZoneEngine) {
		}
		protected internal override bool SameDay { get { return false; } }
		protected internal override bool LongerThanADay { get { return true; } }
		protected internal override Rectangle PercentCompleteBounds {
			get { return progressBounds; }
			set { progressBounds = value; }
		}
		protected internal override Color PercentCompleteColor {
			get { return progressColor; }
			set { progressColor = value; }
		}
		public override Rectangle ConvertToVisualBounds(Rectangle bounds) {
			int scrollOffset = 0;
			int scrollInfoPointY = 0;
			int top = bounds.Top;
			int bottom = bounds.Bottom;

			if (ScrollContainer != null) {
				scrollOffset = ScrollContainer.CalculateScrollOffset();
				IPerPixelScrollInfo scrollInfo = ScrollContainer.ScrollInfo;
				// Negated here and subtracted below, so the offset point's Y is in effect added
				// back to the bounds.
				scrollInfoPointY = scrollInfo != null ? -scrollInfo.GetOffsetPoint().Y : 0;
				if (ScrollContainer.AppointmentLayoutMode == AppointmentLayoutMode.Relative) {
					top += ScrollContainer.Bounds.Y;
					bottom += ScrollContainer.Bounds.Y;
				}
			}
			// Example: Top 100, Bottom 120, container Y 50 in Relative mode, scroll offset 30,
			// offset point Y -10: the result spans 110 to 130, while left and right pass through
			// unchanged.
			return Rectangle.FromLTRB(bounds.Left, top - scrollOffset - scrollInfoPointY, bounds.Right, bottom - scrollOffset - scrollInfoPointY);
		}
	}
}
