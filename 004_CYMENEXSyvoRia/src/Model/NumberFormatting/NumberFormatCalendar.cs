/*
 * Calendar kinds with explicit values that skip 4, 13, 16, 20 and 21, so casting those integers
 * gives unnamed values.
 */
namespace CYMENEX.SyvoRia.Model.NumberFormatting {
	#region NumberFormatCalendar
	public enum NumberFormatCalendar {
		None = 0,
		GregorianLocalized = 1,
		GregorianUSEnglish = 2,
		Japanese = 3,
		Korean = 5,
		Hijri = 6,
		ThaiBuddhist = 7,
		Hebrew = 8,
		GregorianMiddleEastFrench = 9,
		GregorianArabic = 10,
		GregorianTransliteratedEnglish = 11,
		GregorianTransliteratedFrench = 12,
		Lunisolar1 = 14,
		Lunisolar2 = 15,
		Lunisolar3 = 17,
		Lunisolar4 = 18,
		Lunisolar5 = 19,
		Persian = 22,
		UmAlQura = 23
	}
	#endregion
}
