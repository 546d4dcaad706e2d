/*
 * Event data that lets handlers set Editable for a time region, given its appointment, interval
 * and resource ids. Those four values are fixed at construction, and Editable starts false.
 */
using CYMENEX.XtraScheduler.Commands;
using System;
using System.Collections.Generic;

namespace CYMENEX.XtraScheduler {
	#region TimeRegionCustomizeEventArgs

	public class TimeRegionCustomizeEventArgs : EventArgs {
		#region Fields
		#endregion

		internal TimeRegionCustomizeEventArgs(TimeRegion timeRegion, Appointment apt, TimeInterval interval, IList<object> resourceIds) {
			this.ResourceIds = resourceIds;
			this.Interval = interval;
			this.Appointment = apt;
			this.TimeRegion = timeRegion;
		}

		public TimeRegion TimeRegion { get; }
		public Appointment Appointment { get; }
		public TimeInterval Interval { get; }
		public IList<object> ResourceIds { get; }
		public bool Editable { get; set; }
	}

	#endregion
}
