/*
 * Keeps the older color-based Add call on the storage interface by forwarding it to the concrete
 * collection; any other implementation gets -1 and nothing is added.
 */
using System;
using System.Drawing;
namespace CYMENEX.XtraScheduler {
    public static class AppointmentStatusStorageExtension {
        [Obsolete("Use the AppointmentStatusCollection.Add method instead")]
        public static int Add(this IAppointmentStatusStorage statuses, Color color, string displayName, string menuCaption) {
            AppointmentStatusCollection appointmentStatusCollection = statuses as AppointmentStatusCollection;
            if (appointmentStatusCollection != null)
                return appointmentStatusCollection.Add(color, displayName, menuCaption);
            return -1;
        }
    }
}
