/*
 * Tracks the reminders of appointments in an AppointmentDataStorage and raises ReminderAlert when
 * their alert times pass. Unless disabled in the constructor, a dispatched timer calls
 * TriggerAlerts through a tick router every CheckInterval milliseconds. TriggerAlerts advances
 * recurring reminders, collects the reminders that may alert and dismisses the rest.
 * AddAppointment, RemoveAppointment and UpdateAppointment keep the Reminders list in step with
 * appointment changes. These three do nothing when the storage does not support reminders or the
 * controller is disabled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using CYMENEX.Utils;
using CYMENEX.Portable;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraScheduler.Internal.Implementations;
using CYMENEX.Data.Platform.Compatibility;

namespace CYMENEX.XtraScheduler.Internal {
	internal class RemindersController : ITimerTickHandler, IDisposable {
		/// <summary>
		/// 15000 ms, so by default reminders are checked every 15 seconds.
		/// </summary>
		internal const int DefaultCheckInterval = 15000; 
		bool enabled;
		int checkInterval;
		LeakSafeTimerTickEventRouter timerEventRouter;
		/// <summary>
		/// The static constructor runs once, before the first instance is created.
		/// </summary>
		static RemindersController() {
			DesktopBridge.Install();
		}
		/// <summary>
		/// With enableTimer false, Timer stays null and checkInterval keeps 0, so alerts come only
		/// from explicit TriggerAlerts calls or after RecreateTimer.
		/// </summary>
		public RemindersController(AppointmentDataStorage appointmentStorage, bool enableTimer = true) {
			this.AppointmentStorage = appointmentStorage;
			Reminders = new List<Reminder>();
			if(enableTimer) {
				Timer = new PortableDispatchedTimer();
				checkInterval = DefaultCheckInterval;
				Timer.Interval = CheckInterval;
				timerEventRouter = new LeakSafeTimerTickEventRouter(this, Timer);
			}
			// Set after the timer exists, so UpdateTimerEnable starts it: a 15000 ms interval is
			// greater than 0 and Enabled is true.
			Enabled = true;
			TriggeredReminders = new List<ReminderAlertNotification>();
		}
		[DefaultValue(true)]
		public virtual bool Enabled {
			get { return enabled; }
			set {
				enabled = value;
				UpdateTimerEnable();
			}
		}
		public int CheckInterval {
			get { return checkInterval; }
			set {
				checkInterval = value;
				if(Timer == null)
					return;
				// A value of 0 stops the timer and leaves its previous Interval in place.
				// UpdateTimerEnable then runs the timer only when the interval is positive and
				// Enabled is true.
				if(value == 0)
					Timer.Enabled = false;
				else
					Timer.Interval = value;
				UpdateTimerEnable();
			}
		}
		public DateTime LastAlertTime { get; private set; }
		public List<Reminder> Reminders { get; private set; }
		public List<ReminderAlertNotification> TriggeredReminders { get; private set; }
		public PortableDispatchedTimer Timer { get; private set; }
		protected internal virtual DateTime Now {
			get { 
				DateTime now = DateTimeHelper.Now;
				// Local time is converted to the engine's operation time when the storage has a
				// time zone engine; otherwise local time is returned unchanged.
				return TimeZoneEngine != null ? TimeZoneEngine.ToOperationTime(now, TimeZoneEngine.Local.Id) : now;
			}
		}
		protected TimeZoneEngine TimeZoneEngine { get { return AppointmentStorage.Storage.TimeZoneEngine; } }
		AppointmentDataStorage AppointmentStorage { get; set; }
		public event ReminderEventHandler ReminderAlert;
		public event EventHandler<ReminderCancelEventArgs> FilterReminder;
		public void TriggerAlerts() {
			TriggerAlerts(Now);
		}
		public void TriggerAlerts(DateTime now) {
			this.LastAlertTime = now;
			ReminderAlertNotificationCollection alerts = new ReminderAlertNotificationCollection();
			List<Reminder> dismissedReminders = new List<Reminder>();
			foreach(Reminder reminder in Reminders) {
				if(reminder is RecurringReminder) {
					// Skipped only for recurring alert info with a negative index. Otherwise the
					// next alert is computed from one second before the current alert time. When
					// that lands later than the current alert and the current alert is already
					// due, UpdateAlertInfo moves the reminder on.
					if(!((reminder.AlertInfo is RecurringReminder.RecurringAlertInfo) && ((reminder.AlertInfo as RecurringReminder.RecurringAlertInfo).Index < 0))) {
						if(reminder.CalcNextReminderInfo(reminder.AlertInfo.DateTime.AddSeconds(-1.0)).DateTime > reminder.AlertInfo.DateTime && reminder.AlertInfo.DateTime <= now) {
							reminder.UpdateAlertInfo();
						}
					}
				}
				RecurringReminder recurringReminder = (reminder as RecurringReminder);
				// A recurring reminder with a negative occurrence index that is not yet dismissed
				// is queued for dismissal without alerting. Otherwise an expired reminder is moved
				// to its latest expired alert time and suspended. CanAlert, given the check
				// interval, then decides whether it alerts or is dismissed.
				if(((recurringReminder != null) && (recurringReminder.AlertOccurrenceIndex < 0)) && !reminder.Dismissed) {
					dismissedReminders.Add(reminder);
				} else if(reminder.AlertTimeExpired(LastAlertTime)) {
					reminder.SwitchToTheLatestExpiredAlertTime(now);
					reminder.Suspended = true;
					if(reminder.CanAlert(now, CheckInterval))
						alerts.Add(new ReminderAlertNotification(reminder, reminder.Appointment));
					else
						dismissedReminders.Add(reminder);
				}
				// Checked again after the branch above, so a reminder whose alert time is still
				// expired gets its alert info advanced.
				if(reminder.AlertTimeExpired(LastAlertTime))
					reminder.UpdateAlertInfo();
			}
			// Dismissals run after the loop, and then all collected alerts are raised together as
			// one event.
			dismissedReminders.ForEach(x=>x.Dismiss());
			RaiseReminderAlert(alerts);
		}
		public void AddAppointment(AppointmentItem appointment) {
			if(!IsRemindersAllowed()) return;
			// Plain and deleted occurrences add no reminders of their own.
			if(appointment.Type == AppointmentType.Occurrence || appointment.Type == AppointmentType.DeletedOccurrence)
				return;
			foreach(Reminder reminder in appointment.Reminders) {
				// A cancelled reminder is skipped; the rest of this appointment's reminders and the
				// triggered-list cleanup below still run.
				if(!RiseFilterReminder(reminder))
					continue;
				Reminders.Add(reminder);
			}
			// For a changed occurrence, only the first triggered recurring notification whose
			// actual appointment is not a plain occurrence is removed.
			if(appointment.Type == AppointmentType.ChangedOccurrence || appointment.Type == AppointmentType.DeletedOccurrence) {
				int index = TriggeredReminders.FindIndex(x => (x.Reminder is RecurringReminder) && x.ActualAppointment.Type != AppointmentType.Occurrence);
				if(index > -1)
					TriggeredReminders.RemoveAt(index);
			}
		}
		public void RemoveAppointment(AppointmentItem appointment) {
			if(!IsRemindersAllowed()) return;
			// The loop runs backwards so that RemoveAt does not shift entries not yet visited;
			// every reminder of this appointment is removed.
			for(int i = Reminders.Count - 1; i > -1; i--) {
				if(Reminders[i].Appointment == appointment) {
					Reminders.RemoveAt(i);
					StopReminderTimer();
				}
			}
		}
		public void UpdateAppointment(AppointmentItem appointment) {
			if(!IsRemindersAllowed()) return;
			if(appointment.Type == AppointmentType.Occurrence) {
				return;
			}
			if(appointment.Type == AppointmentType.DeletedOccurrence) {
				RemoveAppointment(appointment);
				return;
			}
			// Reminders that are still on the appointment are crossed off this copy, and whatever
			// remains is new and appended at the end. Example: the list holds A and B for this
			// appointment, and the appointment now has B and C. A is removed from both lists, B is
			// kept and unsuspended if it had triggered, and C is added.
			List<Reminder> restoredReminders = new List<Reminder>(appointment.Reminders);
			for(int i = Reminders.Count - 1; i > -1; i--) {
				Reminder reminder = Reminders[i];
				if(reminder.Appointment == appointment) {
					if(restoredReminders.Remove(reminder)) {
						int index = TriggeredReminders.FindIndex(x => x.Reminder == reminder);
						if(index > -1) {
							TriggeredReminders[index].Reminder.Suspended = false;
							TriggeredReminders.RemoveAt(index);
						}
					} else {
						Reminders.RemoveAt(i);
						StopReminderTimer();
						int index = TriggeredReminders.FindIndex(x => x.Reminder == reminder);
						if(index > -1)
							TriggeredReminders.RemoveAt(index);
					}
				}
			}
			Reminders.AddRange(restoredReminders);
			if(restoredReminders.Count > 0)
				StartReminderTimer();
		}
		public void Clear() {
			if(Reminders != null)
				Reminders.Clear();
		}
		public void Dispose() {
			Dispose(true);
		}
		internal void RecreateTimer() {
			// When a timer exists, its current state takes precedence; otherwise the Enabled and
			// CheckInterval properties supply the values.
			bool enabled = Enabled;
			int checkInterval = CheckInterval;
			if(Timer != null) {
				enabled = Timer.Enabled;
				checkInterval = Timer.Interval;
				DisposeTimer();
			}
			Timer = new PortableDispatchedTimer();
			Timer.Enabled = enabled;
			Timer.Interval = checkInterval;
			timerEventRouter = new LeakSafeTimerTickEventRouter(this, Timer);
		}
		bool RiseFilterReminder(Reminder reminder) {
			ReminderCancelEventArgs eventArgs = new ReminderCancelEventArgs(reminder);
			// Raised only when a FilterReminder handler is attached; otherwise the reminder is
			// kept.
			if(FilterReminder != null)
				FilterReminder(this, eventArgs);
			// Returns true to keep the reminder.
			return !eventArgs.Cancel;
		}
		void ITimerTickHandler.OnTimerTick(object sender, EventArgs e) {
			TriggerAlerts(Now);
		}
		void RaiseReminderAlert(ReminderAlertNotificationCollection alerts) {
			// No event is raised for an empty batch or when there are no subscribers.
			if(alerts.Count <= 0) return;
			if(ReminderAlert == null) return;
			ReminderEventArgs e = new ReminderEventArgs(alerts);
			ReminderAlert(this, e);
		}
		void UpdateTimerEnable() {
			if(Timer == null)
				return;
			// The timer runs only when the interval is positive and the controller is enabled.
			Timer.Enabled = (CheckInterval > 0) ? Enabled : false;
		}
		/// <summary>
		/// Both conditions must hold; otherwise the appointment methods return without doing
		/// anything.
		/// </summary>
		bool IsRemindersAllowed() {
			return AppointmentStorage.SupportsReminders && this.Enabled;
		}
		void StartReminderTimer() {
		}
		void StopReminderTimer() {
		}
		void Dispose(bool disposing) {
			// After disposal Reminders is null, and Clear's null check covers that state.
			if(disposing) {
				DisposeTimer();
					timerEventRouter = null;
					Reminders = null;
					Timer = null;
			}
		}
		void DisposeTimer() {
			// The tick router is cleaned up before the timer is stopped and disposed.
			if(timerEventRouter != null) 
				timerEventRouter.CleanUp();
			if(Timer != null) {
				Timer.Enabled = false;
				Timer.Dispose();
			}
		}
	}
}
