/*
 * Reads and writes a status brush through the interface: concrete statuses use their Brush
 * property, other implementations may supply one as an IBrushProvider, and anything else yields
 * null.
 */
using System.Drawing;
using CYMENEX.XtraScheduler.Internal;
namespace CYMENEX.XtraScheduler {
    public static class AppointmentStatusExtension {
        public static Brush GetBrush(this IAppointmentStatus status) {
            AppointmentStatus appointmentStatus = status as AppointmentStatus;
            if (appointmentStatus != null)
                return appointmentStatus.Brush;
            IBrushProvider brushProvider = status as IBrushProvider;
            if (brushProvider != null)
                return brushProvider.GetBrush();
            return null;
        }
        public static void SetBrush(this IAppointmentStatus status, Brush brush) {
            // Only concrete statuses can be written; others are left unchanged.
            AppointmentStatus appointmentStatus = status as AppointmentStatus;
            if (appointmentStatus != null)
                appointmentStatus.Brush = brush;
        }
    }
}
