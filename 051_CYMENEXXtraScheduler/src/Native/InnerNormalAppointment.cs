/*
 * Holds the state of a plain, non-recurring appointment. It reports the Normal type, allows a
 * switch only to Pattern, and uses the default appointment process. Resource changes and deletion
 * become events raised on the owning appointment. Deletion takes two steps: CanDelete raises the
 * owner's Deleting event, then Delete marks the owner Deleted.
 */
using System;
using CYMENEX.Utils;
using CYMENEX.XtraScheduler.Internal;

namespace CYMENEX.XtraScheduler.Native {
	public class InnerNormalAppointment : InnerAppointment {
		public InnerNormalAppointment(Appointment owner)
			: base(owner) {
		}
		public override AppointmentType Type {
			get { return AppointmentType.Normal; }
		}
		/// <summary>
		/// Only a switch to a recurrence pattern is allowed from a normal appointment.
		/// </summary>
		public override bool CanChangeType(AppointmentType newType) {
			return newType == AppointmentType.Pattern;
		}
		protected internal override IAppointmentProcess CreateAppointmentProcess() {
			return new DefaultAppointmentProcess();
		}
		protected internal override void OnResourceIdsChanging(object sender, CancellablePropertyChangingEventArgs e) {
			// The change is cancelled when a listener refuses the "Resources" change.
			e.Cancel = !RaisePropertyChanging<object>("Resources", e.OldValue, e.NewValue);
		}
		public override void AfterChangeAppointmentType(InnerAppointment previousInnerAppointment) {
			base.AfterChangeAppointmentType(previousInnerAppointment);
			// Reminders are copied only when the previous inner appointment had reminders, so
			// converting from a reminder-less appointment skips this step.
			if (previousInnerAppointment.InnerAppointmentReminders != null)
				CreateRemindersFromCollection(previousInnerAppointment.AppointmentReminders.Reminders, true);
		}
		protected internal override bool CanDelete() {
			return ((IInternalPersistentObject)Owner).RaiseDeleting();
		}
		protected internal override void Delete() {
			((IInternalPersistentObject)Owner).RaiseStateChanged(PersistentObjectState.Deleted);
		}
	}
}
