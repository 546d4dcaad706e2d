/*
 * Counts nested deferrals per appointment: Tracker.Begin raises and Tracker.End lowers a
 * per-appointment counter, and Tracker drops the state once End brings it to zero or below. A
 * commit of the original or pattern interval is reported as allowed only when the counter is at
 * zero or below and the matching Commit method has set its flag.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.XtraScheduler.Internal {
	class AppointmentPropertyDeferredCommitState {
		public class Tracker {
			readonly Dictionary<Appointment, AppointmentPropertyDeferredCommitState> states = new Dictionary<Appointment, AppointmentPropertyDeferredCommitState>();
			public AppointmentPropertyDeferredCommitState Begin(Appointment apt) {
				var state = states.GetOrAdd(apt, () => new AppointmentPropertyDeferredCommitState());
				state.Count++;
				return state;
			}
			public void End(Appointment apt) {
				var state = states.GetOrAdd(apt, () => new AppointmentPropertyDeferredCommitState());
				state.Count--;
				if(state.Count <= 0)
					states.Remove(apt);
			}
		}

		int Count { get; set; }

		bool canCommitOriginalInterval;
		bool canCommitPatternOriginalInterval;

		public bool CanCommitOriginalInterval { get { return CanApplyChanges && canCommitOriginalInterval; } }
		public bool CanCommitPatternOriginalInterval { get { return CanApplyChanges && canCommitPatternOriginalInterval; } }
		/// <summary>
		/// An unmatched Begin keeps this false, so both CanCommit properties stay false until End
		/// is called.
		/// </summary>
		bool CanApplyChanges { get { return Count <= 0; } }
		public void CommitPatternOriginalInterval() {
			this.canCommitPatternOriginalInterval = true;
		}
		public void CommitOriginalInterval() {
			this.canCommitOriginalInterval = true;
		}
	}
}
