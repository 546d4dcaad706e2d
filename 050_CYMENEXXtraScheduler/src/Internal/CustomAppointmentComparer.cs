/*
 * Orders appointment layouts by raising the custom sort event for each pair and returning the
 * handler's Result, so the order comes wholly from event handlers.
 */
namespace CYMENEX.XtraScheduler.Internal {
	using System.Collections.Generic;

	internal class CustomAppointmentComparer : IComparer<IAppointmentLayoutInfo> {
		readonly ISupportCustomAppointmentLayout customAppointmentLayout;
		/// <summary>
		/// One args object serves every comparison, so sorts must not use one comparer at the same
		/// time.
		/// </summary>
		readonly CustomAppointmentSortEventArgs Default = new CustomAppointmentSortEventArgs(null, null); 
		public CustomAppointmentComparer(ISupportCustomAppointmentLayout customAppointmentLayout) {
			this.customAppointmentLayout = customAppointmentLayout;
		}
		public int Compare(IAppointmentLayoutInfo viewInfo1, IAppointmentLayoutInfo viewInfo2) {
			Default.SetValues(viewInfo1, viewInfo2);
			customAppointmentLayout.RaiseCustomAppointmentSort(Default);
			return Default.Result;
		}
	}
}
