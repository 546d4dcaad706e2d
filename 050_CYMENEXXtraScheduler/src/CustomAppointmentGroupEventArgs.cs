/*
 * Carries event data for custom appointment grouping and for custom pairwise sorting, each with an
 * output value the handler fills in. SetValues lets one instance be refilled for each call,
 * resetting the output so no earlier handler's answer is carried over.
 */
using System;
using CYMENEX.Data;
namespace CYMENEX.XtraScheduler {
	#region CustomAppointmentGroupEventArgs
	public class CustomAppointmentGroupEventArgs : EventArgs {
		IAppointmentLayoutInfo appointmentLayoutInfo;
		public CustomAppointmentGroupEventArgs(IAppointmentLayoutInfo appointmentLayoutInfo) {
			this.appointmentLayoutInfo = appointmentLayoutInfo;
			// -1 is the value a handler leaves when it assigns no group.
			this.GroupKey = -1;
		}
		public IAppointmentLayoutInfo AppointmentLayoutInfo { get { return appointmentLayoutInfo; } }
		public int GroupKey { get; set; }
		/// <summary>
		/// Reuses this instance for another layout item and clears any group key set for the
		/// previous one.
		/// </summary>
		internal void SetValues(IAppointmentLayoutInfo viewInfo) {
			this.appointmentLayoutInfo = viewInfo;
			this.GroupKey = -1;
		}
	}
	#endregion
	#region CustomAppointmentSortEventArgs
	public class CustomAppointmentSortEventArgs : EventArgs {
		IAppointmentLayoutInfo appointmentLayoutInfo1, appointmentLayoutInfo2;
		public CustomAppointmentSortEventArgs(IAppointmentLayoutInfo appointmentLayoutInfo1, IAppointmentLayoutInfo appointmentLayoutInfo2) {
			this.appointmentLayoutInfo1 = appointmentLayoutInfo1;
			this.appointmentLayoutInfo2 = appointmentLayoutInfo2;
			this.Result = 0;
		}
		public IAppointmentLayoutInfo AppointmentLayoutInfo1 { get { return appointmentLayoutInfo1; } }
		public IAppointmentLayoutInfo AppointmentLayoutInfo2 { get { return appointmentLayoutInfo2; } }
		public int Result { get; set; }
		/// <summary>
		/// Refills the pair for the next comparison and resets Result to 0, meaning equal unless a
		/// handler sets it.
		/// </summary>
		internal void SetValues(IAppointmentLayoutInfo viewInfo1, IAppointmentLayoutInfo viewInfo2) {
			this.appointmentLayoutInfo1 = viewInfo1;
			this.appointmentLayoutInfo2 = viewInfo2;
			this.Result = 0;
		}
	}
	#endregion
}
