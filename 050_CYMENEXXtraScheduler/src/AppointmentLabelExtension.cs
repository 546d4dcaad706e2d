/*
 * Bridges the label interface to the concrete label's color: concrete labels read and write their
 * Color directly, while other implementations are read by parsing NamedColorValue.
 */
using System.Drawing;
using CYMENEX.XtraScheduler.Internal;
namespace CYMENEX.XtraScheduler {
    public static class AppointmentLabelExtension {
        public static Color GetColor(this IAppointmentLabel label) {
            AppointmentLabel appointmentLabel = label as AppointmentLabel;
            if (appointmentLabel != null)
                return appointmentLabel.Color;
            return WinColorToStringSerializer.StringToColor(label.NamedColorValue);
        }
        public static void SetColor(this IAppointmentLabel label, Color color) {
            AppointmentLabel appointmentLabel = label as AppointmentLabel;
            // Setting a color on any other implementation is silently ignored.
            if (appointmentLabel != null)
                appointmentLabel.Color = color;
        }
    }
}
