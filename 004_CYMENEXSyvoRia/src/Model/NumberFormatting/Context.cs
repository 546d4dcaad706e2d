/*
 * Formatting state for turning cell values into display text, plus small helper types for month
 * names and designator characters. NumberFormatContext wraps a workbook data context and a set of
 * formatting parameters. It forwards culture, date-system and serial-date conversions to the
 * wrapped context, and width, measurer and spacing flags to the parameters. SetLocale resolves the
 * calendar, the display language and the digit glyphs from an optional locale id. It must run
 * before Digits, NumberToString or DigitToChar are used, because Digits is assigned nowhere else.
 * MonthNames starts as the nominative provider and can be swapped for the genitive one.
 */
using System;
using System.Globalization;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.Model.NumberFormatting {
	#region NumberFormatContext
	public class NumberFormatContext {
		readonly WorkbookDataContext context;
		readonly bool showZeroValues;
		readonly bool inplaceEditorMode;
		/// <summary>
		/// Supplies AvailableSpaceWidth, Measurer, ExtendedSpacing and TextOnlyForMeasuring, which
		/// are read through on each access rather than copied at construction.
		/// </summary>
		readonly NumberFormatParameters parameters;
		public NumberFormatContext(WorkbookDataContext context, NumberFormatParameters parameters, bool showZeroValues, bool inplaceEditorMode) {
			this.context = context;
			this.parameters = parameters;
			this.showZeroValues = showZeroValues;
			this.inplaceEditorMode = inplaceEditorMode;
			MonthNames = MonthNamesProvider.Instance;
		}
		/// <summary>
		/// Convenience overload that shows zero values and turns in-place editor mode off.
		/// </summary>
		public NumberFormatContext(WorkbookDataContext context, NumberFormatParameters parameters)
			: this(context, parameters, true, false) {
		}
		#region WorkbookDataContext
		public WorkbookDataContext DataContext { get { return context; } }
		#endregion
		#region AvailableSpaceWidth
		public int AvailableSpaceWidth { get { return parameters.AvailableSpaceWidth; } }
		#endregion
		#region Measurer
		public INumberFormatStringMeasurer Measurer { get { return parameters.Measurer; } }
		#endregion
		#region ShowZeroValues
		public bool ShowZeroValues { get { return showZeroValues; } }
		#endregion
		#region InplaceEditorMode
		public bool InplaceEditorMode { get { return inplaceEditorMode; } }
		#endregion
		#region Culture
		public CultureInfo Culture { get { return context.Culture; } }
		#endregion
		#region DateSystem
		public DateSystem DateSystem { get { return context.DateSystem; } }
		#endregion
		/// <summary>
		/// These are set only by SetLocale and are never reset, so a repeated call with a null
		/// locale keeps whatever LanguageExplicit, HasLocale and ExplicitJapaneseLanguage an
		/// earlier call left.
		/// </summary>
		public bool ExplicitJapaneseLanguage { get; private set; }
		public CultureInfo Language { get; private set; }
		public CultureInfo LanguageImplicit { get; private set; }
		public CultureInfo LanguageExplicit { get; private set; }
		public Calendar Calendar { get; private set; }
		public bool HasLocale { get; private set; }
		public char[] Digits { get; private set; }
		/// <summary>
		/// Settable so a caller can substitute MonthGenitiveNamesProvider.Instance for the
		/// nominative default assigned in the constructor.
		/// </summary>
		public IMonthNamesProvider MonthNames { get; set; }
		#region ExtendedSpacing
		public bool ExtendedSpacing { get { return parameters.ExtendedSpacing; } }
		#endregion
		#region TextOnlyForMeasuring
		public bool TextOnlyForMeasuring { get { return parameters.TextOnlyForMeasuring; } }
		#endregion
		/// <summary>
		/// Example: a Hijri locale gives Calendar a HijriCalendar, and Language and
		/// LanguageImplicit come from GetLanguage. A locale with no calendar and a "ja" culture
		/// gives a localized Gregorian calendar, uses that culture as the language and sets
		/// ExplicitJapaneseLanguage. A null locale gives Gregorian, the workbook culture and
		/// default digits.
		/// </summary>
		public void SetLocale(NumberFormatDisplayLocaleId locale) {
			NumberFormatCalendar calendar = NumberFormatCalendar.None;
			NumeralSystem numeralSystem = NumeralSystem.None;
			if (locale != null) {
				HasLocale = true;
				calendar = locale.Calendar;
				LanguageExplicit = locale.Culture;
				numeralSystem = locale.NumeralSystem;
			}
			// Digits are resolved before the calendar branch and do not depend on it. A null
			// locale leaves the numeral system at None, which maps to ASCII digits.
			Digits = GetDigits(numeralSystem);
			// ExplicitJapaneseLanguage is assigned only in the no-calendar branch.
			if (calendar != NumberFormatCalendar.None) {
				Language = GetLanguage(calendar, LanguageExplicit);
				LanguageImplicit = Language;
				Calendar = GetCalendar(calendar);
			}
			else {
				Calendar = GetCalendar(NumberFormatCalendar.GregorianLocalized);
				if (LanguageExplicit != null) {
					Language = LanguageExplicit;
					LanguageImplicit = LanguageExplicit;
					ExplicitJapaneseLanguage = LanguageExplicit.TwoLetterISOLanguageName == "ja";
				}
				else
					Language = context.Culture;
			}
		}
		/// <summary>
		/// Each call builds a new calendar instance. The five lunisolar values share one calendar
		/// type, and any value not listed falls back to a localized Gregorian calendar.
		/// </summary>
		Calendar GetCalendar(NumberFormatCalendar calendar) {
			if (calendar == NumberFormatCalendar.GregorianArabic)
				return new GregorianCalendar(GregorianCalendarTypes.Arabic);
			else if (calendar == NumberFormatCalendar.GregorianLocalized)
				return new GregorianCalendar(GregorianCalendarTypes.Localized);
			else if (calendar == NumberFormatCalendar.GregorianMiddleEastFrench)
				return new GregorianCalendar(GregorianCalendarTypes.MiddleEastFrench);
			else if (calendar == NumberFormatCalendar.GregorianTransliteratedEnglish)
				return new GregorianCalendar(GregorianCalendarTypes.TransliteratedEnglish);
			else if (calendar == NumberFormatCalendar.GregorianTransliteratedFrench)
				return new GregorianCalendar(GregorianCalendarTypes.TransliteratedFrench);
			else if (calendar == NumberFormatCalendar.GregorianUSEnglish)
				return new GregorianCalendar(GregorianCalendarTypes.USEnglish);
			else if (calendar == NumberFormatCalendar.Hijri)
				return new HijriCalendar();
			else if (calendar == NumberFormatCalendar.Japanese)
				return new JapaneseCalendar();
			else if (calendar == NumberFormatCalendar.Korean)
				return new KoreanCalendar();
			else if (calendar == NumberFormatCalendar.ThaiBuddhist)
				return new ThaiBuddhistCalendar();
			else if (calendar == NumberFormatCalendar.Hebrew)
				return new HebrewCalendar();
			else if (calendar == NumberFormatCalendar.Lunisolar1 ||
				calendar == NumberFormatCalendar.Lunisolar2 ||
				calendar == NumberFormatCalendar.Lunisolar3 ||
				calendar == NumberFormatCalendar.Lunisolar4 ||
				calendar == NumberFormatCalendar.Lunisolar5)
				return new JapaneseLunisolarCalendar();
			else if (calendar == NumberFormatCalendar.Persian)
				return new PersianCalendar();
			else if (calendar == NumberFormatCalendar.UmAlQura)
				return new UmAlQuraCalendar();
			else
				return new GregorianCalendar(GregorianCalendarTypes.Localized);
		}
		/// <summary>
		/// Only GregorianLocalized honours the explicit language. The remaining calendars map to
		/// fixed cultures, and unlisted ones such as Japanese, Korean, Hebrew, Persian and the
		/// lunisolar values fall through to "en-US".
		/// </summary>
		CultureInfo GetLanguage(NumberFormatCalendar calendar, CultureInfo language) {
			if (calendar == NumberFormatCalendar.GregorianLocalized)
				return language != null ? language : context.Culture;
			// If creating arbitrary cultures is not allowed, every calendar other than
			// GregorianLocalized uses the workbook culture instead of a fixed one.
			if (!CultureGlobalization.AllowCreateAnyCulture())
				return context.Culture;
			if (calendar == NumberFormatCalendar.GregorianUSEnglish)
				return new CultureInfo("en-US");
			else if (calendar == NumberFormatCalendar.Hijri)
				return new CultureInfo("ar-SA");
			else if (calendar == NumberFormatCalendar.ThaiBuddhist)
				return new CultureInfo("th-TH");
			else if (calendar == NumberFormatCalendar.GregorianMiddleEastFrench)
				return new CultureInfo("fr-FR");
			else if (calendar == NumberFormatCalendar.GregorianArabic)
				return new CultureInfo("ar-IQ");
			else if (calendar == NumberFormatCalendar.GregorianTransliteratedEnglish)
				return new CultureInfo("ar-AE");
			else if (calendar == NumberFormatCalendar.GregorianTransliteratedFrench)
				return new CultureInfo("ar-AE");
			else if (calendar == NumberFormatCalendar.UmAlQura)
				return new CultureInfo("ar-SA");
			else
				return new CultureInfo("en-US");
		}
		/// <summary>
		/// Each table is indexed by digit value, so entry 0 renders 0 and entry 9 renders 9. The
		/// four FullWide variants share one table, and None, WesternArabic and any unlisted system
		/// use ASCII digits. A new array is returned on each call.
		/// </summary>
		char[] GetDigits(NumeralSystem system) {
			if (system == NumeralSystem.None)
				return GetDefaultDigits();
			else if (system == NumeralSystem.WesternArabic)
				return GetDefaultDigits();
			else if (system == NumeralSystem.EasternArabic)
				return new char[] { '٠', '١', '٢', '٣', '٤', '٥', '٦', '٧', '٨', '٩' };
			else if (system == NumeralSystem.PersoArabic)
				return new char[] { '۰', '۱', '۲', '۳', '۴', '۵', '۶', '۷', '۸', '۹' };
			else if (system == NumeralSystem.Devanagari)
				return new char[] { '०', '१', '२', '३', '४', '५', '६', '७', '८', '९' };
			else if (system == NumeralSystem.Bengali)
				return new char[] { '০', '১', '২', '৩', '৪', '৫', '৬', '৭', '৮', '৯' };
			else if (system == NumeralSystem.Gurmukhi)
				return new char[] { '੦', '੧', '੨', '੩', '੪', '੫', '੬', '੭', '੮', '੯' };
			else if (system == NumeralSystem.Gujarati)
				return new char[] { '૦', '૧', '૨', '૩', '૪', '૫', '૬', '૭', '૮', '૯' };
			else if (system == NumeralSystem.Odia)
				return new char[] { '୦', '୧', '୨', '୩', '୪', '୫', '୬', '୭', '୮', '୯' };
			else if (system == NumeralSystem.Tamil)
				return new char[] { '0', '௧', '௨', '௩', '௪', '௫', '௬', '௭', '௮', '௯' };
			else if (system == NumeralSystem.Telugu)
				return new char[] { '౦', '౧', '౨', '౩', '౪', '౫', '౬', '౭', '౮', '౯' };
			else if (system == NumeralSystem.Kannada)
				return new char[] { '೦', '೧', '೨', '೩', '೪', '೫', '೬', '೭', '೮', '೯' };
			else if (system == NumeralSystem.Malayalam)
				return new char[] { '൦', '൧', '൨', '൩', '൪', '൫', '൬', '൭', '൮', '൯' };
			else if (system == NumeralSystem.Thai)
				return new char[] { '๐', '๑', '๒', '๓', '๔', '๕', '๖', '๗', '๘', '๙' };
			else if (system == NumeralSystem.Lao)
				return new char[] { '໐', '໑', '໒', '໓', '໔', '໕', '໖', '໗', '໘', '໙' };
			else if (system == NumeralSystem.Tibetan)
				return new char[] { '༠', '༡', '༢', '༣', '༤', '༥', '༦', '༧', '༨', '༩' };
			else if (system == NumeralSystem.Myanmar)
				return new char[] { '၀', '၁', '၂', '၃', '၄', '၅', '၆', '၇', '၈', '၉' };
			else if (system == NumeralSystem.Geez)
				return new char[] { '0', '፩', '፪', '፫', '፬', '፭', '፮', '፯', '፰', '፱' };
			else if (system == NumeralSystem.Khmer)
				return new char[] { '០', '១', '២', '៣', '៤', '៥', '៦', '៧', '៨', '៩' };
			else if (system == NumeralSystem.Mongolian)
				return new char[] { '᠐', '᠑', '᠒', '᠓', '᠔', '᠕', '᠖', '᠗', '᠘', '᠙' };
			else if (system == NumeralSystem.Japanese)
				return new char[] { '〇', '一', '二', '三', '四', '五', '六', '七', '八', '九' };
			else if (system == NumeralSystem.JapaneseFinancial)
				return new char[] { '〇', '壱', '弐', '参', '四', '伍', '六', '七', '八', '九' };
			else if (system == NumeralSystem.FullWide)
				return GetFullWideDigits();
			else if (system == NumeralSystem.ChineseSimplified)
				return new char[] { '○', '一', '二', '三', '四', '五', '六', '七', '八', '九' };
			else if (system == NumeralSystem.ChineseSimplifiedFinancial)
				return new char[] { '零', '壹', '贰', '叁', '肆', '伍', '陆', '柒', '捌', '玖' };
			else if (system == NumeralSystem.FullWide2)
				return GetFullWideDigits();
			else if (system == NumeralSystem.ChineseTraditional)
				return new char[] { '○', '一', '二', '三', '四', '五', '六', '七', '八', '九' };
			else if (system == NumeralSystem.ChineseTraditionalFinancial)
				return new char[] { '零', '壹', '貳', '參', '肆', '伍', '陸', '柒', '捌', '玖' };
			else if (system == NumeralSystem.FullWide3)
				return GetFullWideDigits();
			else if (system == NumeralSystem.Hanja)
				return new char[] { '０', '一', '二', '三', '四', '五', '六', '七', '八', '九' };
			else if (system == NumeralSystem.HanjaFinancialOnlyFirstHalf)
				return new char[] { '零', '壹', '貳', '參', '四', '伍', '六', '七', '八', '九' };
			else if (system == NumeralSystem.FullWide4)
				return GetFullWideDigits();
			else if (system == NumeralSystem.Hangul)
				return new char[] { '영', '일', '이', '삼', '사', '오', '육', '칠', '팔', '구' };
			else
				return GetDefaultDigits();
		}
		char[] GetDefaultDigits() {
			return new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' };
		}
		char[] GetFullWideDigits() {
			return new char[] { '０', '１', '２', '３', '４', '５', '６', '７', '８', '９' };
		}
		/// <summary>
		/// Renders a non-negative value with the current Digits table, writing characters from the
		/// last position backward.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoOptimization)]
		public char[] NumberToString(long value) {
			// Length is the count of decimal digits. Zero is handled separately because Log10(0)
			// is negative infinity.
			int length = 1;
			// Example: for 345, Log10 is about 2.54, which truncates to 2, so the length is 3.
			if (value != 0)
				length += (int)Math.Log10(value);
			char[] result = new char[length];
			while (length > 0) {
				// The lowest digit goes last. For 345 the loop writes 5, then 4, then 3, giving
				// "345" in the chosen glyphs.
				result[--length] = Digits[(int)(value % 10)];
				value = value / 10;
			}
			return result;
		}
		/// <summary>
		/// Value must be 0 to 9 to index the table, and SetLocale must have run first.
		/// </summary>
		public char DigitToChar(int value) {
			return Digits[value];
		}
		/// <summary>
		/// These conversions delegate to the workbook context, so the context's DateSystem decides
		/// how a serial number maps to a date.
		/// </summary>
		public DateTime FromDateTimeSerialForMonthName(double value) {
			return context.FromDateTimeSerialForMonthName(value);
		}
		public DateTime FromDateTimeSerialForDayOfWeek(double value) {
			return context.FromDateTimeSerialForDayOfWeek(value);
		}
		public DateTime FromDateTimeSerial(double value) {
			return context.FromDateTimeSerial(value);
		}
		/// <summary>
		/// Lets a NumberFormatContext be passed wherever a WorkbookDataContext is expected, by
		/// returning the wrapped context.
		/// </summary>
		public static implicit operator WorkbookDataContext(NumberFormatContext value) {
			return value.context;
		}
	}
	#endregion
	/// <summary>
	/// Stateless singleton returning the nominative month name from the given culture's
	/// DateTimeFormatInfo, with a 1-based month.
	/// </summary>
	public class MonthNamesProvider : IMonthNamesProvider {
		MonthNamesProvider() {
		}
		string IMonthNamesProvider.GetMonthName(int month, CultureInfo culture) {
			return culture.DateTimeFormat.GetMonthName(month);
		}
		public static IMonthNamesProvider Instance = new MonthNamesProvider();
	}
	/// <summary>
	/// Returns the genitive form instead. MonthGenitiveNames is a 0-based array, hence the month -
	/// 1 below: month 1 reads index 0.
	/// </summary>
	public class MonthGenitiveNamesProvider : IMonthNamesProvider {
		MonthGenitiveNamesProvider() {
		}
		string IMonthNamesProvider.GetMonthName(int month, CultureInfo culture) {
			return culture.DateTimeFormat.MonthGenitiveNames[month - 1];
		}
		public static IMonthNamesProvider Instance = new MonthGenitiveNamesProvider();
	}
	/// <summary>
	/// Pairs a format-string character with the designator it stands for.
	/// </summary>
	public class Designator {
		public Designator(char key, NumberFormatDesignator value) {
			Key = key;
			Value = value;
		}
		public char Key { get; }
		public NumberFormatDesignator Value { get; }
	}
	/// <summary>
	/// Groups a general designator string with any number of character/designator pairs passed as
	/// params.
	/// </summary>
	public class Designators {
		public Designators(string generalDesignator, params Designator[] values) {
			GeneralDesignator = generalDesignator;
			Values = values;
		}
		public string GeneralDesignator { get; }
		public Designator[] Values { get; }
	}
	/// <summary>
	/// Per-culture lookup data for format strings. It holds the general designator, a
	/// character-to-designator map for parsing and a reverse map for writing.
	/// </summary>
	public class NumberFormatLocalization {
		/// <summary>
		/// The two dictionaries are stored as given, and the constructor does not check that they
		/// mirror each other.
		/// </summary>
		public NumberFormatLocalization(CultureInfo culture, CultureInfo specificCulture, string generalDesignator, System.Collections.Generic.Dictionary<char, NumberFormatDesignator> designators, System.Collections.Generic.Dictionary<NumberFormatDesignator, char> chars) {
			Culture = culture;
			SpecificCulture = specificCulture;
			GeneralDesignator = generalDesignator;
			Designators = designators;
			Chars = chars;
		}
		public CultureInfo Culture { get; }
		public CultureInfo SpecificCulture { get; }
		public string GeneralDesignator { get; }
		public System.Collections.Generic.Dictionary<char, NumberFormatDesignator> Designators { get; }
		public System.Collections.Generic.Dictionary<NumberFormatDesignator, char> Chars { get; }
		/// <summary>
		/// ShortDate, LongDate and LongTime are left unset by the constructor and are assigned
		/// separately.
		/// </summary>
		public NumberFormat ShortDate { get; set; }
		public NumberFormat LongDate { get; set; }
		public NumberFormat LongTime { get; set; }
	}
}
