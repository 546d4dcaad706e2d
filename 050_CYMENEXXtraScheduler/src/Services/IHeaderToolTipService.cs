/*
 * Supplies tooltip text for day column, day-of-week, time scale and month headers, fewer header
 * kinds than the caption service covers.
 */
#region Using Directives
using CYMENEX.Utils.Utils;
using CYMENEX.XtraScheduler.Drawing;
#endregion
namespace CYMENEX.XtraScheduler.Services {
	#region IHeaderToolTipService
	public interface IHeaderToolTipService {
		string GetDayColumnHeaderToolTip(DayHeader header);
		string GetDayOfWeekHeaderToolTip(DayOfWeekHeader header);
		string GetTimeScaleHeaderToolTip(TimeScaleHeader header);
		string GetMonthHeaderToolTip(MonthHeader monthHeader);
	}
	#endregion
}
