/*
 * Internal class that holds no state and has nothing beyond an empty public constructor.
 */
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraScheduler.Internal;

namespace CYMENEX.XtraScheduler.Drawing
{
	#region YearViewAppointmentPositionsCalculator
	internal class YearViewAppointmentPositionsCalculator {
		public YearViewAppointmentPositionsCalculator() {
		}
	}
	#endregion
}
