/*
 * Lets a scheduler supply caption text for each header kind: day columns, days of week in full and
 * abbreviated form, horizontal week cells with an additional caption, vertical week cells, time
 * scale headers, and months in full and abbreviated form.
 */
#region Using Directives
using CYMENEX.Utils.Utils;
using CYMENEX.XtraScheduler.Drawing;
#endregion
namespace CYMENEX.XtraScheduler.Services {
	#region IHeaderCaptionService
	public interface IHeaderCaptionService {
		string GetDayColumnHeaderCaption(DayHeader header);
		string GetDayOfWeekHeaderCaption(DayOfWeekHeader header);
		string GetDayOfWeekAbbreviatedHeaderCaption(DayOfWeekHeader header);
		string GetHorizontalWeekCellHeaderCaption(SchedulerHeader header);
		string GetHorizontalWeekCellAdditionalHeaderCaption(SchedulerHeader header);
		string GetVerticalWeekCellHeaderCaption(SchedulerHeader header);
		string GetTimeScaleHeaderCaption(TimeScaleHeader header);
		string GetMonthHeaderCaption(MonthHeader monthHeader);
		string GetMonthAbbreviatedHeaderCaption(MonthHeader monthHeader);
	}
	#endregion
}
