/*
 * Holds display data for one appointment in an agenda layout: a date, a time string, resource
 * text, continuation flags for either end and an optional replacement subject. It reports an
 * agenda-appointment hit-test type, names the skin elements used to draw its body and borders, and
 * picks its color from either the label or the resource.
 */
using System;
using System.Drawing;
using CYMENEX.Skins;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Drawing.Animation;
namespace CYMENEX.XtraScheduler.Drawing {
	#region AgendaAppointmentViewInfo
	public class AgendaAppointmentViewInfo : AppointmentViewInfo, IAppointmentView {
		#region Fields
		DateTime date;
		string time;
		bool hasStartContinueItem;
		bool hasEndContinueItem;
		string resourceText;
		string customSubject;
		bool backgroundCustomized;
		#endregion
		public AgendaAppointmentViewInfo(Appointment appointment, TimeZoneHelper timeZoneHelper)
			: base(appointment, timeZoneHelper) {
		}
		#region Properties
		public DateTime Date { get { return date; } set { date = value; } }
		public override SchedulerHitTest HitTestType { get { return SchedulerHitTest.AgendaAppointment; } }
		public string Subject {
			get {
				return Appointment.Subject;
			}
		}
		public string Time { get { return time; } set { time = value; } }
		public bool HasStartContinueItem { get { return hasStartContinueItem; } set { hasStartContinueItem = value; } }
		public bool HasEndContinueItem { get { return hasEndContinueItem; } set { hasEndContinueItem = value; } }
		public string ResourceText { get { return resourceText; } set { resourceText = value; } }
		public string CustomSubject {
			get {
				// A null or empty custom subject falls back to the appointment's own subject, so
				// assigning "" restores the default text.
				if (!string.IsNullOrEmpty(customSubject))
					return customSubject;
				return Subject;
			}
			set {
				customSubject = value;
			}
		}
		internal bool BackgroundCustomized {
			get { return backgroundCustomized; }
			set { backgroundCustomized = value; }
		}
		protected internal override string ContentSkinElementName { get { return SchedulerSkins.SkinAppointment; } }
		protected internal override string StartBorderSkinElementName { get { return SchedulerSkins.SkinAppointmentLeftBorder; } }
		protected internal override string EndBorderSkinElementName { get { return SchedulerSkins.SkinAppointmentRightBorder; } }
		/// <summary>
		/// The same-day skin element is used for the whole appointment, with the left and right
		/// border elements for its start and end.
		/// </summary>
		protected internal override string AppointmentSkinElementName { get { return SchedulerSkins.SkinAppointmentSameDay; } }
		#endregion
		internal override Color CheckAppointmentColor(Native.ColoredSkinElementCache elementCache, ISkinProvider lookAndFeel) {
			Color color = LabelColor;
			// ResourceColor replaces LabelColor only when the cache's ColorizeNoneLabel is true
			// and ResourceColor is not Color.Empty; otherwise LabelColor is returned.
			if (!elementCache.ColorizeNoneLabel || ResourceColor == Color.Empty)
				return color;
			else
				return ResourceColor;
		}
	}
	#endregion
}
