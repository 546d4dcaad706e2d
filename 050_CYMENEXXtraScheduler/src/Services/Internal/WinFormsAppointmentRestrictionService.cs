/*
 * Adds time-region rules to the scheduler's appointment restriction checks. Most overrides first
 * ask the scheduler's time region controller about the appointment, collection or interval. A
 * non-null answer is returned as the final result, and only a null answer falls through to the
 * base class rules. The in-place editor checks also require the active view to support in-place
 * editing, and a few overrides skip the controller and call only the base.
 */
namespace CYMENEX.XtraScheduler.Services.Internal {
	#region WinFormsAppointmentRestrictionService
	class WinFormsAppointmentRestrictionService : AppointmentRestrictionService {
		public WinFormsAppointmentRestrictionService(SchedulerControl scheduler)
			: base(scheduler.InnerControl) {
			this.Scheduler = scheduler;
		}
		public SchedulerControl Scheduler { get; private set; }
		public override bool CanEditAppointment(Appointment apt) {
			// For example, if the controller returns false, editing is denied even when the base
			// rules would allow it. If it returns true, base checks such as the limit interval are
			// skipped entirely.
			bool? result = Scheduler.TimeRegionController.CanEdit(apt);
			if(result != null)
				return result.Value;
			return base.CanEditAppointment(apt);
		}
		public override bool CanEditAppointment(Appointment apt, bool checkLimitInterval) {
			bool? result = Scheduler.TimeRegionController.CanEdit(apt);
			if(result != null)
				return result.Value;
			return base.CanEditAppointment(apt, checkLimitInterval);
		}
		public override bool CanEditAppointmentAndChangeRecurrence(Appointment apt) {
			bool? result = Scheduler.TimeRegionController.CanEdit(apt);
			if(result != null)
				return result.Value;
			return base.CanEditAppointmentAndChangeRecurrence(apt);
		}
		public override bool CanEditAppointments(AppointmentBaseCollection appointments) {
			// Collection overloads pass the whole collection to the controller in one call.
			bool? result = Scheduler.TimeRegionController.CanEdit(appointments);
			if(result != null)
				return result.Value;
			return base.CanEditAppointments(appointments);
		}
		public override bool CanEditAppointmentViaInplaceEditor(Appointment apt) {
			bool? result = Scheduler.TimeRegionController.CanEdit(apt);
			if(result != null)
				return result.Value;
			// This view check is reached only when the controller is undecided, because a definite
			// controller answer has already returned.
			if(!Scheduler.ActiveView.IsSupportInplaceEditor)
				return false;
			return base.CanEditAppointmentViaInplaceEditor(apt);
		}
		public override bool CanDragAppointment(Appointment apt) {
			bool? result = Scheduler.TimeRegionController.CanEdit(apt);
			if(result != null)
				return result.Value;
			return base.CanDragAppointment(apt);
		}
		public override bool CanCreateAppointmentViaInplaceEditor(TimeInterval interval, Resource resource) {
			bool? result = Scheduler.TimeRegionController.CanEdit(interval, resource);
			// Unlike the other overrides, only a false answer returns early here. A true answer
			// still has to pass the view and base checks, so an allowed region in a view without
			// in-place editing still gives false.
			if(result != null && result == false)
				return false;
			if(!Scheduler.ActiveView.IsSupportInplaceEditor)
				return false;
			return base.CanCreateAppointmentViaInplaceEditor(interval, resource);
		}
		public override bool CanCopyAppointment(Appointment apt) {
			bool? result = Scheduler.TimeRegionController.CanEdit(apt);
			if(result != null)
				return result.Value;
			return base.CanCopyAppointment(apt);
		}
		public override bool CanCopyAppointments(AppointmentBaseCollection appointments) {
			bool? result = Scheduler.TimeRegionController.CanEdit(appointments);
			if(result != null)
				return result.Value;
			return base.CanCopyAppointments(appointments);
		}
		public override bool CanCreateAppointment(Appointment appointment) {
			bool? result = Scheduler.TimeRegionController.CanEdit(appointment);
			if(result != null)
				return result.Value;
			return base.CanCreateAppointment(appointment);
		}
		public override bool CanCreateAppointment(TimeInterval interval, Resource resource, bool recurring) {
			// Here a true answer from the controller returns true at once, so the recurrence and
			// base creation rules are not consulted for that interval and resource.
			bool? result = Scheduler.TimeRegionController.CanEdit(interval, resource);
			if(result != null)
				return result.Value;
			return base.CanCreateAppointment(interval, resource, recurring);
		}
		public override bool CanCreateAppointment(TimeInterval interval, Resource resource, bool recurring, bool checkAppointmentConflicts) {
			bool? result = Scheduler.TimeRegionController.CanEdit(interval, resource);
			if(result != null)
				return result.Value;
			return base.CanCreateAppointment(interval, resource, recurring, checkAppointmentConflicts);
		}
		public override bool CanDeleteAppointment(Appointment apt) {
			bool? result = Scheduler.TimeRegionController.CanEdit(apt);
			if(result != null)
				return result.Value;
			return base.CanDeleteAppointment(apt);
		}
		public override bool CanDeleteAppointments(AppointmentBaseCollection appointments) {
			bool? result = Scheduler.TimeRegionController.CanEdit(appointments);
			if(result != null)
				return result.Value;
			return base.CanDeleteAppointments(appointments);
		}
		public override bool CanDragAppointmentBetweenResources(Appointment apt) {
			bool? result = Scheduler.TimeRegionController.CanEdit(apt);
			if(result != null)
				return result.Value;
			return base.CanDragAppointmentBetweenResources(apt);
		}
		public override bool CanDragAppointmentBetweenResources(Appointment apt, bool checkLimitInterval) {
			// This overload does not consult the time region controller, so callers passing
			// checkLimitInterval get only the base rules.
			return base.CanDragAppointmentBetweenResources(apt, checkLimitInterval);
		}
		public override bool CanResizeAppointment(Appointment apt) {
			bool? result = Scheduler.TimeRegionController.CanEdit(apt);
			if(result != null)
				return result.Value;
			return base.CanResizeAppointment(apt);
		}
		/// <summary>
		/// The conflict and limit-interval members from here to the end only forward to the base
		/// class and add no time-region rule.
		/// </summary>
		public override bool IsConflictResolved(Appointment clone, Appointment source, bool copy) {
			return base.IsConflictResolved(clone, source, copy);
		}
		public override bool IsFitToLimitInterval(Appointment apt) {
			return base.IsFitToLimitInterval(apt);
		}
		public override int CalculateConflictCount(Appointment clone, Appointment source, bool copy) {
			return base.CalculateConflictCount(clone, source, copy);
		}
	}
	#endregion
}
