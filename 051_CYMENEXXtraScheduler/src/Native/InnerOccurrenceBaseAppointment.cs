/*
 * Common base for the state of appointments that belong to a recurrence. It keeps the pattern
 * appointment and this item's index in the series, and reads its recurrence info from the pattern.
 * SetPattern accepts only a Pattern-type appointment. Depending on a compatibility switch,
 * SetPattern rebuilds the resources from the pattern's resource ids between unsubscribing and
 * resubscribing resource-id handlers. Deletion goes through the pattern's recurrence chain rather
 * than the owner's own events.
 */
using System;
using CYMENEX.Utils;

namespace CYMENEX.XtraScheduler.Native {
	#region InnerOccurrenceBaseAppointment
	public abstract class InnerOccurrenceBaseAppointment : InnerAppointment {
		#region Fields
		Appointment pattern;
		int recurrenceIndex;
		#endregion
		protected InnerOccurrenceBaseAppointment(Appointment owner)
			: base(owner) {
		}
		#region Properties
		public override Appointment RecurrencePattern {
			get { return pattern; }
			protected internal set { pattern = value; }
		}
		public override int RecurrenceIndex {
			get { return recurrenceIndex; }
			protected internal set {
				// Negative indices throw, so any index stored here is zero or greater.
				Guard.ArgumentNonNegative(value, "RecurrenceIndex");
				recurrenceIndex = value;
			}
		}
		protected internal override IRecurrenceInfo RecurrenceInfo {
			get {
				// Before a pattern is assigned there is no recurrence info, and null is returned.
				if (RecurrencePattern == null)
					return null;
				return RecurrencePattern.RecurrenceInfo;
			}
		}
		#endregion
		public override void CreateResources() {
			DefaultAppointmentResources resources;
			// With a pattern, the resources start from the pattern's resource ids; without one, an
			// empty default set is used.
			if(RecurrencePattern != null)
				resources = new DefaultOccurrenceResources(RecurrencePattern.ResourceIds);
			else
				resources = new DefaultAppointmentResources();
			resources.Initialize();
			AppointmentResources = resources;
		}
		public override void SetPattern(Appointment pattern) {
			Guard.ArgumentNotNull(pattern, "pattern");
			if (pattern.Type != AppointmentType.Pattern)
				Exceptions.ThrowArgumentException("pattern", pattern);
			// Handlers are detached before resources may be disposed and recreated, and reattached
			// at the end.
			UnsubscribeResourceIdsEvents();
			if (SchedulerCompatibility.SchedulerStorage.UsePatternResourcesForChangedOccurrences)
				((IDisposable)AppointmentResources).Dispose();
			RecurrencePattern = pattern;
			if (SchedulerCompatibility.SchedulerStorage.UsePatternResourcesForChangedOccurrences)
				CreateResources();
			SubscribeResourceIdsEvents();
		}
		protected override void Dispose(bool disposing) {
			try {
				if (disposing) {
					pattern = null;
				}
			}
			finally {
				base.Dispose(disposing);
			}
		}
		/// <summary>
		/// Resource-id changes are cancelled when occurrences use the pattern's resources;
		/// otherwise they pass without raising a changing event.
		/// </summary>
		protected internal override void OnResourceIdsChanging(object sender, CancellablePropertyChangingEventArgs e) {
			e.Cancel = SchedulerCompatibility.SchedulerStorage.UsePatternResourcesForChangedOccurrences;
		}
		protected internal override bool CanDelete() {
			// This needs a pattern to be set, because the pattern's chain decides whether this
			// occurrence may be removed.
			return ((IInternalAppointment)RecurrencePattern).RecurrenceChain.CanDeleteOccurrence(Owner);
		}
		protected internal override void Delete() {
			((IInternalAppointment)RecurrencePattern).RecurrenceChain.DeleteOccurrence(Owner);
		}
	}
	#endregion
}
