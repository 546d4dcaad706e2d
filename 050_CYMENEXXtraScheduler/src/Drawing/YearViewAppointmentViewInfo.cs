/*
 * Picks skin element names for a year-view appointment's two edges: same-day borders when SameDay
 * and HighlightLongAppointments both hold, otherwise plain borders, otherwise gradient areas; it
 * also holds three settable area rectangles.
 */
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.XtraScheduler;
using CYMENEX.Skins;
using CYMENEX.Drawing;
namespace CYMENEX.XtraScheduler.Drawing {
	public class YearViewAppointmentViewInfo : HorizontalAppointmentViewInfo {
		public YearViewAppointmentViewInfo(Appointment appointment, TimeZoneHelper timeZoneEngine) : base(appointment, timeZoneEngine) {
		}
		internal Rectangle LeftAreaBounds { get; set; }
		internal Rectangle CenterAreaBounds { get; set; }
		internal Rectangle RightAreaBounds { get; set; }
		protected internal override string EndBorderSkinElementName {
			get {
				// Same-day highlighting is checked first, so HasRightBorder is ignored when it
				// applies.
				if (SameDay && HighlightLongAppointments)
					return SchedulerSkins.SkinAppointmentSameDayRightBorder;
				if (HasRightBorder)
					return SchedulerSkins.SkinAppointmentRightBorder;
				return SchedulerSkins.SkinAppointmentRightGradientArea;
			}
		}
		protected internal override string StartBorderSkinElementName {
			get {
				if (SameDay && HighlightLongAppointments)
					return SchedulerSkins.SkinAppointmentSameDayLeftBorder;
				// Without a left border, the start edge falls back to the gradient area element.
				if (HasLeftBorder)
					return SchedulerSkins.SkinAppointmentLeftBorder;
				return SchedulerSkins.SkinAppointmentLeftGradientArea;
			}
		}
	}
}
