/*
 * Holds a reminder collection listener whose overrides are all empty, so it subscribes to nothing
 * and reacts to no reminder change. It also holds a helper that reads the time zone id of a
 * reminder's appointment.
 */
namespace CYMENEX.XtraScheduler.Native {
	#region OccurrenceReminderCollectionChangedListener
	using System;
	using CYMENEX.Utils;
	public class OccurrenceReminderCollectionChangedListener : ReminderCollectionChangedListener {
		public OccurrenceReminderCollectionChangedListener(ReminderCollection collection)
			: base(collection) {
		}
		protected internal override void OnReminderContentChanging(object sender, ReminderContentChangingEventArgs e) {
		}
		protected internal override void OnReminderContentChanged(object sender, EventArgs e) {
		}
		protected internal override void SubscribeCollectionEvents() {
		}
		protected internal override void UnsubscribeCollectionEvents() {
		}
		protected override void SubscribeObjectEvents(Reminder reminder) {
		}
		protected override void UnsubscribeObjectEvents(Reminder reminder) {
		}
	}
	#endregion
	#region ReminderHelper
	public static class ReminderHelper {
		public static string ObtainAppointmentTimeZoneId(XtraScheduler.Reminder reminder) {
			Appointment apt = reminder.Appointment;
			// A reminder with no appointment yields null rather than failing, but a null reminder
			// still throws.
			if (apt == null)
				return null;
			return apt.TimeZoneId;
		}
	}
	#endregion
}
