/*
 * Event data raised before an appointment flyout is shown: handlers read FlyoutData, and may set
 * Cancel or assign a Control, which start as false and null.
 */
using System;

namespace CYMENEX.XtraScheduler
{
	using System.Windows.Forms;

	public class AppointmentFlyoutShowingEventArgs : EventArgs
	{
		private Control control;
		private bool cancel;
		/// <summary>
		/// Fixed at construction; only Control and Cancel are writable afterwards.
		/// </summary>
		private readonly IAppointmentFlyoutData flyoutData;

		public AppointmentFlyoutShowingEventArgs(IAppointmentFlyoutData flyoutData)
		{
			this.control = null;
			this.cancel = false;
			this.flyoutData = flyoutData;
		}
		public Control Control
		{
			get { return this.control; }
			set { this.control = value; }
		}

		public bool Cancel
		{
			get { return this.cancel; }
			set { this.cancel = value; }
		}

		public IAppointmentFlyoutData FlyoutData
		{
			get { return this.flyoutData; }
		}
	}

}
