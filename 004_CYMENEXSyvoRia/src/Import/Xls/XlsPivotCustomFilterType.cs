/*
 * Pivot top-ten and date filter kinds; values 1 and 2 have no name.
 */
namespace CYMENEX.SyvoRia.Import.Xls {
	public enum XlsPivotCustomFilterType {
		None = 0,
		Top10 = 0x03,
		EqualDate = 0x04,
		Before = 0x05,
		After = 0x06,
		BetweenDate = 0x07,
		Tomorrow = 0x08,
		Today = 0x09,
		Yesterday = 0x0a,
		NextWeek = 0x0b,
		ThisWeek = 0x0c,
		LastWeek = 0x0d,
		NextMonth = 0x0e,
		ThisMonth = 0x0f,
		LastMonth = 0x10,
		NextQuarter = 0x11,
		ThisQuarter = 0x12,
		LastQuarter = 0x13,
		NextYear = 0x14,
		ThisYear = 0x15,
		LastYear = 0x16,
		YearToDate = 0x17,
		/// <summary>
		/// The quarter number is the value minus 0x17, so ThirdQuarter at 0x1a gives 3.
		/// </summary>
		FirstQuarter = 0x18,
		SecondQuarter = 0x19,
		ThirdQuarter = 0x1a,
		FourthQuarter = 0x1b,
		/// <summary>
		/// The month number is the value minus 0x1b, so March at 0x1e gives 3.
		/// </summary>
		January = 0x1c,
		February = 0x1d,
		March = 0x1e,
		April = 0x1f,
		May = 0x20,
		June = 0x21,
		July = 0x22,
		August = 0x23,
		September = 0x24,
		October = 0x25,
		November = 0x26,
		December = 0x27,
		NotEqualDate = 0x28,
		BeforeOrEqual = 0x29,
		AfterOrEqual = 0x2a,
		NotBetweenDate = 0x2b
	}
}
