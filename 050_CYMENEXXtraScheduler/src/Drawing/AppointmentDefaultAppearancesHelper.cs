/*
 * Supplies the default appointment appearance: system window text and window colors, default
 * horizontal alignment and a vertical alignment chosen by the caller.
 */
namespace CYMENEX.XtraScheduler.Drawing {
	using System.Drawing;
	using CYMENEX.Utils;
	using CYMENEX.Utils.Drawing;
	public sealed class AppointmentDefaultAppearancesHelper {
		/// <summary>
		/// The private constructor keeps the static-only helper from being instantiated.
		/// </summary>
		AppointmentDefaultAppearancesHelper() { } 
		public static AppearanceDefaultInfo CreateAppointmentAppearance(VertAlignment vertAlignment = VertAlignment.Default) {
			return new AppearanceDefaultInfo("Appointment", 
				new AppearanceDefault(SystemColors.WindowText, SystemColors.Window, 
					SystemColors.WindowText, Color.Empty, HorzAlignment.Default, vertAlignment));
		}
	}
}
