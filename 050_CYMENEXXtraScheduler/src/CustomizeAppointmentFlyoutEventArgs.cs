/*
 * Holds the content and visibility flags of an appointment flyout so handlers can adjust them
 * before display. A new instance has every section hidden, empty text and DateTime.MinValue dates.
 * The internal Fill call copies subject, location and reminder from an appointment and turns all
 * sections on, except location, which shows only when it is non-empty. Fill also stores the two
 * appearances and converts the interval to client time when a TimeZoneHelper is given. After that,
 * handlers can change the flags, text and dates through setters, while the appearances and the
 * appointment stay read-only.
 */
using CYMENEX.Utils;
using CYMENEX.XtraScheduler.Internal;
using System;

namespace CYMENEX.XtraScheduler
{
	public class CustomizeAppointmentFlyoutEventArgs : EventArgs, IAppointmentFlyoutData
	{
		private bool showStartDate;
		private bool showEndDate;
		private bool showLocation;
		private bool showReminder;
		private bool showSubject;
		private bool showStatus;
		private string location;
		private Reminder reminder;
		private string subject;
		private DateTime start;
		private DateTime end;
		private AppearanceObject subjectAppearance;
		private AppearanceObject appearance;
		private Appointment appointment;

		public CustomizeAppointmentFlyoutEventArgs()
		{
			this.showStartDate = false;
			this.showEndDate = false;
			this.showLocation = false;
			this.showReminder = false;
			this.showSubject = false;
			this.showStatus = false;
			this.location = string.Empty;
			this.reminder = null;
			this.subject = string.Empty;
			this.start = DateTime.MinValue;
			this.end = DateTime.MinValue;
			this.subjectAppearance = null;
			this.appearance = null;
			this.appointment = null;
		}

		internal void Fill(Appointment appointment, AppearanceObject appearance, AppearanceObject subjectAppearance, TimeZoneHelper timeZoneHelper)
		{
			// A null appointment leaves the object in its constructor state, with every section
			// hidden and the appearances and appointment still null.
			if (appointment == null)
				return;

			this.subject = appointment?.Subject;
			this.location = appointment?.Location;
			this.reminder = appointment?.Reminder;

			// Reads the location assigned just above, so that assignment must come first; a null
			// or empty location hides the section.
			this.showLocation = !string.IsNullOrEmpty(this.Location);
			this.showReminder = true;
			this.showSubject = true;
			this.showStatus = true;
			this.showEndDate = true;
			this.showStartDate = true;
			this.subjectAppearance = subjectAppearance;
			this.appearance = appearance;

			TimeInterval timeInterval = new TimeInterval(appointment?.Start ?? DateTime.MinValue, appointment?.End ?? DateTime.MaxValue);
			// Without a helper, the stored start and end are used unchanged. AllDay is copied onto
			// the interval only on this path, just before the conversion.
			if (timeZoneHelper != null)
			{
				timeInterval.AllDay = appointment?.AllDay ?? false;
				timeInterval = timeZoneHelper.ToClientTime(timeInterval, true);
			}

			this.start = timeInterval.Start;
			this.end = timeInterval.End;

			// Only Fill sets this, so it stays null until Fill has run with a non-null
			// appointment.
			this.appointment = appointment;
		}



		public bool ShowLocation
		{
			get { return this.showLocation; }
			set { this.showLocation = value; }
		}

		public bool ShowReminder
		{
			get { return this.showReminder; }
			set { this.showReminder = value; }
		}

		public bool ShowSubject
		{
			get { return this.showSubject; }
			set { this.showSubject = value; }
		}

		public bool ShowStatus
		{
			get { return this.showStatus; }
			set { this.showStatus = value; }
		}

		public bool ShowStartDate
		{
			get { return this.showStartDate; }
			set { this.showStartDate = value; }
		}

		public bool ShowEndDate
		{
			get { return this.showEndDate; }
			set { this.showEndDate = value; }
		}

		public string Location
		{
			get { return this.location; }
			set { this.location = value; }
		}

		public Reminder Reminder
		{
			get { return this.reminder; }
			set { this.reminder = value; }
		}

		public string Subject
		{
			get { return this.subject; }
			set { this.subject = value; }
		}

		public DateTime Start
		{
			get { return this.start; }
			set { this.start = value; }
		}

		public DateTime End
		{
			get { return this.end; }
			set { this.end = value; }
		}

		/// <summary>
		/// Like Appearance and Appointment, this has no setter; only Fill can assign it.
		/// </summary>
		public AppearanceObject SubjectAppearance
		{
			get { return this.subjectAppearance; }
		}

		public AppearanceObject Appearance
		{
			get { return this.appearance; }
		}

		public Appointment Appointment
		{
			get { return this.appointment; }
		}
	}
}
