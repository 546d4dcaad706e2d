/*
 * Pairs a Should check with a Raise call for each of three custom appointment events, sort, group
 * and layout, so a caller can test each event before raising it with its arguments.
 */
#region Using Directives
using CYMENEX.Utils.Utils;
#endregion
namespace CYMENEX.XtraScheduler.Internal {
	#region ISupportCustomAppointmentLayout
	internal interface ISupportCustomAppointmentLayout {
	#region Sort
		bool ShouldRaiseCustomAppointmentSort();
		void RaiseCustomAppointmentSort(CustomAppointmentSortEventArgs e);
	#endregion
	#region Group
		bool ShouldRaiseCustomAppointmentGroup();
		void RaiseCustomAppointmentGroup(CustomAppointmentGroupEventArgs e);
	#endregion
	#region Layout
		bool ShouldRaiseCustomAppointmentLayout();
		void RaiseCustomAppointmentLayout(CustomAppointmentLayoutEventArgs e);
	#endregion
	}
	#endregion
}
