/*
 * Exposes to appointment drawing a flag for vertical status strips on horizontal appointments, and
 * a colored skin element cache.
 */
#region Using Directives
using CYMENEX.XtraScheduler.Native;
#endregion
namespace CYMENEX.XtraScheduler.Drawing.Internal {
	#region ISupportAppointmentsInternal
	internal interface ISupportAppointmentsInternal {
		bool ShowHorizontalAppointmentStatusVertically { get; }
		ColoredSkinElementCache ColoredSkinElementCache { get; }
	}
	#endregion
}
