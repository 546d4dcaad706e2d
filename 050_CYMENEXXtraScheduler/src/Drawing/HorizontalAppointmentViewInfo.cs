/*
 * Chooses skin element names and hit-test results for appointments drawn in a horizontal layout,
 * building on the shared appointment view info base class. The SameDay and
 * HighlightLongAppointments flags select the content, border and status-mask variants.
 * HasLeftBorder and HasRightBorder decide both which border skin is drawn and whether a point
 * counts as a border hit.
 */
using System.Drawing;

namespace CYMENEX.XtraScheduler.Drawing {
	public class HorizontalAppointmentViewInfo : AppointmentViewInfo {
		public HorizontalAppointmentViewInfo(Appointment appointment, TimeZoneHelper timeZoneEngine) : base(appointment, timeZoneEngine) {
		}
		protected internal override string ContentSkinElementName {
			get {
				if(SameDay && HighlightLongAppointments)
					return CYMENEX.Skins.SchedulerSkins.SkinAppointmentSameDayContent;
				return CYMENEX.Skins.SchedulerSkins.SkinAppointmentContent;
			}
		}
		protected internal override string AppointmentSkinElementName {
			get { return CYMENEX.Skins.SchedulerSkins.SkinAppointmentSameDay;  }
		}
		protected internal override string StartBorderSkinElementName {
			get {
				// When SameDay is set, the border is drawn whatever HasLeftBorder says;
				// highlighting only switches it to the same-day variant.
				if(SameDay) {
					if(!HighlightLongAppointments)
						return CYMENEX.Skins.SchedulerSkins.SkinAppointmentLeftBorder;
					return CYMENEX.Skins.SchedulerSkins.SkinAppointmentSameDayLeftBorder;
				} 
				if(HasLeftBorder)
					return CYMENEX.Skins.SchedulerSkins.SkinAppointmentLeftBorder;
				return CYMENEX.Skins.SchedulerSkins.SkinAppointmentNoLeftBorder;
			}
		}
		protected internal override string EndBorderSkinElementName {
			get {
				if(SameDay) {
					if(!HighlightLongAppointments) 
						return CYMENEX.Skins.SchedulerSkins.SkinAppointmentRightBorder;
					return CYMENEX.Skins.SchedulerSkins.SkinAppointmentSameDayRightBorder;
				}
				if(HasRightBorder)
					return CYMENEX.Skins.SchedulerSkins.SkinAppointmentRightBorder;
				return CYMENEX.Skins.SchedulerSkins.SkinAppointmentNoRightBorder;
			}
		}
		protected internal override int CalcAppointmentStatusMaskImageIndex() {
			// Highlighted same-day appointments use mask index 0 instead of the base calculation.
			if(SameDay && HighlightLongAppointments)
				return 0;
			return base.CalcAppointmentStatusMaskImageIndex();
		}
		/// <summary>
		/// Border checks run before the base hit test, so a point near an edge reports a border hit
		/// rather than a hit on the appointment body.
		/// </summary>
		public override SchedulerHitInfo CalculateHitInfo(Point pt, SchedulerHitInfo nextHitInfo) {
			if(IsLeftBorderHit(pt))
				return new SchedulerHitInfo(this, SchedulerHitTest.AppointmentLeftBorder, nextHitInfo, pt);  
			if(IsRightBorderHit(pt))
				return new SchedulerHitInfo(this, SchedulerHitTest.AppointmentRightBorder, nextHitInfo, pt);  
			return base.CalculateHitInfo(pt, nextHitInfo);
		}
		bool IsLeftBorderHit(Point pt) {
			if(!HasLeftBorder) return false;
			// The hit zone widens horizontally by half of SelectedBorderWidth on each side. For
			// example, a width of 6 adds 3 pixels per side; with integer division, a width of 5
			// adds 2.
			return Rectangle.Inflate(LeftBorderBounds, SelectedBorderWidth / 2, 0).Contains(pt);
		}
		bool IsRightBorderHit(Point pt) {
			if(!HasRightBorder) return false;
			return Rectangle.Inflate(RightBorderBounds, SelectedBorderWidth / 2, 0).Contains(pt);
		}
	}
}
