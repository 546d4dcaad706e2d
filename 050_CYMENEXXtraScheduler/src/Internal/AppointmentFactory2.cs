/*
 * Builds new appointments tied to one SchedulerDataStorage. Each item gets that storage's custom
 * fields, its default label and status, and its time zone engine before it is returned.
 */
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraScheduler.Internal.Implementations;

namespace CYMENEX.XtraScheduler.Internal {
	internal class AppointmentFactory2 : IAppointmentFactory {
		public AppointmentFactory2(SchedulerDataStorage storage) {
			this.Storage = storage;
		}
		public SchedulerDataStorage Storage { get; set; }
		/// <summary>
		/// Storage must be set before this is called; a null Storage throws at its first access.
		/// </summary>
		public Appointment CreateAppointment(AppointmentType type) {
			AppointmentItem appointment = new AppointmentItem(type);
			Storage.Appointments.CreateCustomFields(appointment);
			Storage.Appointments.SetDefaultLabelAndStatusProperties(appointment);
			appointment.TimeZoneEngine = Storage.TimeZoneEngine;
			return appointment;
		}
	}
}
