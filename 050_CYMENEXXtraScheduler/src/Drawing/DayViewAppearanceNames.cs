/*
 * Holds string keys for day view appearances: time ruler parts, the all-day area and its
 * separator; each constant's value is exactly its own name.
 */
namespace CYMENEX.XtraScheduler.Drawing {
    public static class DayViewAppearanceNames {
        public const string TimeRuler = "TimeRuler";
        public const string TimeRulerMinuteCell = "TimeRulerMinuteCell";
        public const string TimeRulerCurrentHourCell = "TimeRulerCurrentHourCell";
        public const string TimeRulerLine = "TimeRulerLine";
        public const string TimeRulerHourLine = "TimeRulerHourLine";
        public const string TimeRulerNowLine = "TimeRulerNowLine";
        public const string TimeRulerNowArea = "TimeRulerNowArea";
        public const string AllDayArea = "AllDayArea";
        public const string AllDayAreaSeparator = "AllDayAreaSeparator";
        /// <summary>
        /// The four all-day area keys cover every pairing of selected and today: plain, Selected,
        /// Today and Selected plus Today.
        /// </summary>
        public const string SelectedAllDayArea = "SelectedAllDayArea";
        public const string AllDayAreaToday = "AllDayAreaToday";
        public const string SelectedAllDayAreaToday = "SelectedAllDayAreaToday";
    }

}
