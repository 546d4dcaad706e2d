/*
 * Numeral systems with explicit values 0 to 19 and 27 to 39; 20 to 26 have no name, so casting
 * those integers gives unnamed values.
 */
namespace CYMENEX.SyvoRia.Model.NumberFormatting {
	#region NumeralSystem
	public enum NumeralSystem {
		None = 0,
		WesternArabic = 1,
		EasternArabic = 2,
		PersoArabic = 3,
		Devanagari = 4,
		Bengali = 5,
		Gurmukhi = 6,
		Gujarati = 7,
		Odia = 8,
		Tamil = 9,
		Telugu = 10,
		Kannada = 11,
		Malayalam = 12,
		Thai = 13,
		Lao = 14,
		Tibetan = 15,
		Myanmar = 16,
		Geez = 17,
		Khmer = 18,
		Mongolian = 19,
		Japanese = 27,
		JapaneseFinancial = 28,
		FullWide = 29,
		ChineseSimplified = 30,
		ChineseSimplifiedFinancial = 31,
		FullWide2 = 32,
		ChineseTraditional = 33,
		ChineseTraditionalFinancial = 34,
		FullWide3 = 35,
		Hanja = 36,
		HanjaFinancialOnlyFirstHalf = 37,
		FullWide4 = 38,
		Hangul = 39
	}
	#endregion
}
