/*
 * Carries drag data for appointments: the primary and additional drag-info lists plus the Windows
 * Forms data object, stored as given by internal code.
 */
namespace CYMENEX.XtraScheduler {
	#region using
    using System;
	using System.Collections.Generic;
    using System.Windows.Forms;
	#endregion

	public class AppointmentsDragEventArgs : EventArgs {
		#region Fields
		#endregion

		/// <summary>
		/// None of the three arguments is checked, so any of them may be null.
		/// </summary>
		internal AppointmentsDragEventArgs(List<AppointmentDragInfo> primaryInfos, List<AppointmentDragInfo> additionalInfos, IDataObject dataObject) {
			PrimaryAppointmentInfos = primaryInfos;
			AdditionalAppointmentInfos = additionalInfos;
			this.Data = dataObject;
		}

		public List<AppointmentDragInfo> PrimaryAppointmentInfos { get; }
		public List<AppointmentDragInfo> AdditionalAppointmentInfos { get; }
		public IDataObject Data { get; }
	}
}
