/*
 * Event data listing the appointments from a completed drop; the internal constructor rejects a
 * null list through Guard.
 */
using CYMENEX.Utils;
using System;
using System.Collections.Generic;

namespace CYMENEX.XtraScheduler
{
    public class AppointmentDropCompleteEventArgs : EventArgs
	{

        internal AppointmentDropCompleteEventArgs(IList<Appointment> appointments)
		{
			Guard.ArgumentNotNull(appointments, nameof(appointments));
			Appointments = appointments;
		}

		public IList<Appointment> Appointments { get; }
	}
}
