/*
 * Builds a localized sentence that describes a weekly recurrence. It collects the names of the
 * selected weekdays and counts them. The count picks a day-list text. That text is then wrapped in
 * an "every week" or "every N weeks" pattern, together with the interval text and the periodicity.
 */
using System;
using System.Globalization;
using CYMENEX.XtraScheduler.Localization;

namespace CYMENEX.XtraScheduler.Native {
	#region WeeklyRecurrenceDescriptionBuilder
	public class WeeklyRecurrenceDescriptionBuilder : RecurrenceDescriptionBuilder {
		/// <summary>
		/// Indexed by the number of selected days, from 0 to 7, as counted by
		/// CalcActualDayNamesCount.
		/// </summary>
		internal static SchedulerStringId[] textId = new SchedulerStringId[] {
																   SchedulerStringId.TextWeekly_0Day,
																   SchedulerStringId.TextWeekly_1Day,
																   SchedulerStringId.TextWeekly_2Day,
																   SchedulerStringId.TextWeekly_3Day,
																   SchedulerStringId.TextWeekly_4Day,
																   SchedulerStringId.TextWeekly_5Day,
																   SchedulerStringId.TextWeekly_6Day,
																   SchedulerStringId.TextWeekly_7Day,
															   };
		/// <summary>
		/// Sets the order in which day names are listed, and can be changed after construction
		/// through FirstDayOfWeek.
		/// </summary>
		System.DayOfWeek firstDayOfWeek;
		public WeeklyRecurrenceDescriptionBuilder(Appointment pattern, TimeZoneHelper timeZoneEngine, DayOfWeek firstDayOfWeek)
			: base(pattern, timeZoneEngine) {
			this.firstDayOfWeek = firstDayOfWeek;
		}
		internal System.DayOfWeek FirstDayOfWeek {
			get { return firstDayOfWeek; }
			set { firstDayOfWeek = value; }
		}
		protected internal override string BuildStringCore(string intervalString) {
			string[] dayNames = GetDayNames();
			int num = CalcActualDayNamesCount(dayNames);
			// All seven slots are passed even when fewer days are selected, so trailing slots hold
			// null.
			string frequencyString = Format(textId[num], dayNames[0], dayNames[1], dayNames[2], dayNames[3], dayNames[4], dayNames[5], dayNames[6]);
			SchedulerStringId formatPatternStringId = GetFormatPatternStringId();
			string weeks = SchedulerLocalizer.GetString(GetAbbrWeeksStringId(formatPatternStringId));
			return Format(formatPatternStringId, intervalString, RecurrenceInfo.Periodicity, weeks, frequencyString);
		}
		protected internal virtual SchedulerStringId GetFormatPatternStringId() {
			// A periodicity of 1 picks the singular pattern, which GetAbbrWeeksStringId then maps
			// to the singular week abbreviation.
			if (RecurrenceInfo.Periodicity == 1)
				return SchedulerStringId.TextWeeklyPatternString_EveryWeek;
			return SchedulerStringId.TextWeeklyPatternString_EveryWeeks;
		}
		protected internal virtual SchedulerStringId GetAbbrWeeksStringId(SchedulerStringId formatPatternStringId) {
			if (formatPatternStringId == SchedulerStringId.TextWeeklyPatternString_EveryWeeks)
				return SchedulerStringId.Abbr_Weeks;
			return SchedulerStringId.Abbr_Week;
		}
		protected internal virtual string[] GetDayNames() {
			DateTimeFormatInfo info = System.Globalization.DateTimeFormatInfo.CurrentInfo;
			string[] dayNames = new string[7];
			DayOfWeek[] weekDays = DateTimeHelper.GetWeekDays(firstDayOfWeek);
			int index = 0;
			for (int i = 0; i < 7; i++) {
				// Matching names are packed from slot 0 with no gaps: if only Monday and Friday
				// are selected, they fill slots 0 and 1, and slots 2 to 6 stay null.
				if ((RecurrenceInfo.WeekDays & DateTimeHelper.ToWeekDays(weekDays[i])) != 0) {
					dayNames[index] = info.GetDayName(weekDays[i]);
					index++;
				}
			}
			return dayNames;
		}
		/// <summary>
		/// Returns the index of the first null or empty entry, or 7 if there is none. Because
		/// GetDayNames packs names from the start, this equals the number of selected days.
		/// </summary>
		protected internal virtual int CalcActualDayNamesCount(string[] dayNames) {
			int num = dayNames.Length;
			for (int i = 0; i < num; i++) {
				if (string.IsNullOrEmpty(dayNames[i]))
					return i;
			}
			return num;
		}
	}
	#endregion
}
