/*
 * Handles appointments in a vertical layout with a fixed set of skin elements. It hit-tests the
 * top and bottom borders and maps stored bounds into on-screen coordinates using the scroll
 * container's offsets. Without a scroll container, bounds come back unchanged.
 */
using System.Drawing;

namespace CYMENEX.XtraScheduler.Drawing {
	public class VerticalAppointmentViewInfo : AppointmentViewInfo {
		public VerticalAppointmentViewInfo(Appointment appointment, TimeZoneHelper timeZoneEngine) : base(appointment, timeZoneEngine) {
		}
		public override Rectangle Bounds {
			get {
				return base.Bounds;
			}
			set {
				base.Bounds = value;
			}
		}
		protected internal override string ContentSkinElementName {
			get {
				return CYMENEX.Skins.SchedulerSkins.SkinAppointment;
			}
		}
		protected internal override string StartBorderSkinElementName {
			get {
				return CYMENEX.Skins.SchedulerSkins.SkinAppointmentLeftBorder;
			}
		}
		protected internal override string EndBorderSkinElementName {
			get {
				return CYMENEX.Skins.SchedulerSkins.SkinAppointmentRightBorder;
			}
		}
		protected internal override string AppointmentSkinElementName {
			get { return CYMENEX.Skins.SchedulerSkins.SkinAppointmentSameDay; }
		}
		public override SchedulerHitInfo CalculateHitInfo(Point pt, SchedulerHitInfo nextHitInfo) {
			// The bottom border is tested before the top, so a point inside both inflated zones on
			// a short appointment resolves to the bottom border.
			if(IsBottomBorderHit(pt))
				return new SchedulerHitInfo(this, SchedulerHitTest.AppointmentBottomBorder, nextHitInfo, pt);
			if(IsTopBorderHit(pt))
				return new SchedulerHitInfo(this, SchedulerHitTest.AppointmentTopBorder, nextHitInfo, pt);
			return base.CalculateHitInfo(pt, nextHitInfo);
		}
		public override Rectangle ConvertToVisualBounds(Rectangle bounds) {
			int offset = 0, xOffset = 0, top = bounds.Top, bottom = bounds.Bottom;
			if(ScrollContainer != null) {
				offset = ScrollContainer.CalculateScrollOffset();
				// The offset-point X is negated here and negated again by the subtraction below,
				// so it is added to Left and Right. For example, a scroll offset of 40 and X of 10
				// turn a rectangle with Left 20 and Top 100 into Left 30 and Top 60.
				xOffset = -(ScrollContainer.ScrollInfo != null ? ScrollContainer.ScrollInfo.GetOffsetPoint().X : 0);
			}
			return Rectangle.FromLTRB(bounds.Left - xOffset, top - offset, bounds.Right - xOffset, bottom - offset);
		}
		bool IsTopBorderHit(Point pt) {
			if(!HasTopBorder) return false;
			// The zone grows vertically by half of SelectedBorderWidth above and below, using
			// integer division.
			return Rectangle.Inflate(TopBorderBounds, 0, SelectedBorderWidth / 2).Contains(pt);
		}
		bool IsBottomBorderHit(Point pt) {
			if(!HasBottomBorder) return false;
			return Rectangle.Inflate(BottomBorderBounds, 0, SelectedBorderWidth / 2).Contains(pt);
		}
	}
}
