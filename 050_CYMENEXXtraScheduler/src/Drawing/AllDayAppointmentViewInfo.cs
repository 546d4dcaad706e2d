/*
 * Maps an all-day appointment's layout bounds to on-screen bounds by shifting them by the scroll
 * container's vertical and horizontal scroll offsets. Without a scroll container, the bounds come
 * back unchanged.
 */
using CYMENEX.XtraScheduler.Drawing.Internal;
using System.Drawing;

namespace CYMENEX.XtraScheduler.Drawing {
    public class AllDayAppointmentViewInfo : HorizontalAppointmentViewInfo {
        public AllDayAppointmentViewInfo(Appointment appointment, TimeZoneHelper timeZoneEngine) : base(appointment, timeZoneEngine) { }
        public override Rectangle ConvertToVisualBounds(Rectangle bounds) {
            int vertOffset = 0;
            int horzOffset = 0;
            if (ScrollContainer != null)
            {
                vertOffset = ScrollContainer.CalculateScrollOffset();
                IPerPixelScrollInfo scrollInfo = ScrollContainer.ScrollInfo;
                // Negating X makes bounds.Left - horzOffset equal bounds.Left + X. With X = 15, a
                // Left of 100 becomes 115.
                horzOffset = (scrollInfo == null) ? 0 : -scrollInfo.GetOffsetPoint().X;
            }
            int top = bounds.Top;
            int bottom = bounds.Bottom;
            return Rectangle.FromLTRB(bounds.Left - horzOffset, top - vertOffset, bounds.Right - horzOffset, bottom - vertOffset);
        }
    }
}
