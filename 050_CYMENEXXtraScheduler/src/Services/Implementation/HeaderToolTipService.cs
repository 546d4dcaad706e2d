/*
 * Implements the header tooltip service by returning an empty string for every header kind (day
 * column, day of week, time scale and month), with no per-header logic.
 */
using CYMENEX.XtraScheduler;

namespace CYMENEX.XtraScheduler.Services.Implementation {
	#region HeaderToolTipService
	public class HeaderToolTipService : IHeaderToolTipService {
		public string GetDayColumnHeaderToolTip(Drawing.DayHeader header) {
			return string.Empty;
		}
		public string GetDayOfWeekHeaderToolTip(Drawing.DayOfWeekHeader header) {
			return string.Empty;
		}
		public string GetTimeScaleHeaderToolTip(Drawing.TimeScaleHeader header) {
			return string.Empty;
		}
		public string GetMonthHeaderToolTip(Drawing.MonthHeader monthHeader) {
			return string.Empty;
		}
	}
	#endregion
}
