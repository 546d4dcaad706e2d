/*
 * Defines the date and time elements of a number format. Each element writes its token back into a
 * format string and renders one part of a date serial, such as an era, year, month, day, weekday,
 * AM/PM marker, hour, minute, second or fraction of a second. Most elements derive from
 * NumberFormatDateBase, whose Count is the token's repeat length and selects the output form, such
 * as zero padding or a short versus full name. Time elements add an elapsed mode that prints total
 * amounts instead of clock components. The separator elements reuse the decimal separator with
 * other designators.
 */
using System;
using System.Text;
using System.Globalization;
using System.Linq;
using CYMENEX.SyvoRia.Utils;
namespace CYMENEX.SyvoRia.Model.NumberFormatting {
	#region NumberFormatDefaultDateSeparator
	/// <summary>
	/// Its localized character is looked up under the fraction-or-date designator; the date
	/// separator uses it as a fallback.
	/// </summary>
	class NumberFormatDefaultDateSeparator : NumberFormatDecimalSeparator {
		protected NumberFormatDefaultDateSeparator() { }
		public override NumberFormatDesignator Designator { get { return NumberFormatDesignator.FractionOrDateSeparator; } }
		/// <summary>
		/// Shared instance. The protected constructor leaves subclasses as the only other way to
		/// create one.
		/// </summary>
		public static NumberFormatDefaultDateSeparator Instance = new NumberFormatDefaultDateSeparator();
	}
	#endregion
	#region NumberFormatDateSeparator
	class NumberFormatDateSeparator : NumberFormatTimeSeparator {
		protected NumberFormatDateSeparator() { }
		public override NumberFormatDesignator Designator { get { return NumberFormatDesignator.DateSeparator; } }
		/// <summary>
		/// Uses what the inherited lookup returns for the date designator when that is non-empty,
		/// and otherwise the fraction-or-date separator.
		/// </summary>
		internal override string GetDesignator(WorkbookDataContext context) {
			string designator = base.GetDesignator(context);
			if (!string.IsNullOrEmpty(designator))
				return designator;
			return NumberFormatDefaultDateSeparator.Instance.GetDesignator(context);
		}
		public static NumberFormatDateSeparator Instance = new NumberFormatDateSeparator();
	}
	#endregion
	#region NumberFormatTimeSeparator
	class NumberFormatTimeSeparator : NumberFormatDecimalSeparator {
		protected NumberFormatTimeSeparator() { }
		public override NumberFormatDesignator Designator { get { return NumberFormatDesignator.TimeSeparator; } }
		public static NumberFormatTimeSeparator Instance = new NumberFormatTimeSeparator();
	}
	#endregion
	#region NumberFormatDateBase
	abstract class NumberFormatDateBase : NumberFormatElementBase {
		/// <summary>
		/// Number of repeated letters in the token, for example 4 for a four-letter token.
		/// Subclasses use it to choose the output form.
		/// </summary>
		readonly int count;
		protected NumberFormatDateBase(int count) {
			this.count = count;
		}
		public int Count { get { return count; } }
		public override void AppendFormat(StringBuilder builder, WorkbookDataContext context) {
			char yyymmddhhmmss;
			// Takes this designator's token character from the current localization, falls back to
			// the invariant localization, then writes it Count times.
			if (!context.NumberFormatLocalizer.Localization.Chars.TryGetValue(Designator, out yyymmddhhmmss))
                yyymmddhhmmss = context.NumberFormatLocalizer.CachedInvariantLocalization.Chars[Designator];
            builder.Append(yyymmddhhmmss, Count);
		}
		public override int GetHashCode() {
			// Count goes into the hash, so elements that differ only in length hash apart.
			return CYMENEX.Office.Utils.HashCodeCalculator.CalcHashCode32(base.GetHashCode(), count);
		}
	}
	#endregion
	#region NumberFormatJapaneseEra
	class NumberFormatJapaneseEra : NumberFormatDateBase {
		public NumberFormatJapaneseEra(int count) : base(count) { }
		public override NumberFormatDesignator Designator { get { return NumberFormatDesignator.JapaneseEra; } }
		protected override void FormatCore(VariantValue value, NumberFormatContext context, NumberFormatResult result) {
			// Writes nothing unless the context calendar is Japanese or the Japanese language was
			// given explicitly.
			if (!(context.Calendar is JapaneseCalendar) && !context.ExplicitJapaneseLanguage) return;

            Calendar tempCal = new JapaneseCalendar();
            DateTime date = context.FromDateTimeSerialForMonthName(value.NumericValue);
            // GetEra returns an era number n. Because the calendar's Eras array is ordered newest
            // first, Eras[n-1] counts eras from the oldest. Subtracting one then indexes
            // JapaneseEraInfo, which is ordered newest first. With five eras, the newest era has n
            // = 5, Eras[4] = 1, and table entry 0 is used.
            int eraId = tempCal.Eras[tempCal.GetEra(date) - 1];
            EraInfo japaneseEra = EraInfo.JapaneseEraInfo[eraId - 1];
            // Count 1 selects the one-letter name, Count 2 the abbreviated name, and larger counts
            // the full name.
            string eraName = (Count == 1) ? japaneseEra.EnglishEraName : (Count == 2 ? japaneseEra.AbbreviateEraName : japaneseEra.EraName);
            result.AppendText(eraName);
		}
		public override int GetHashCode() {
			return base.GetHashCode();
		}
		public override bool Equals(object obj) {
			NumberFormatJapaneseEra nfy = obj as NumberFormatJapaneseEra;
			if ((nfy == null) || (Count != nfy.Count))
				return false;
			return true;
		}
		public override INumberFormatElement Clone() {
			return new NumberFormatJapaneseEra(Count);
		}
	}
	public class EraInfo {
		/// <summary>
		/// Filled on first access; entries run from the newest era to the oldest, as the lookup in
		/// NumberFormatJapaneseEra expects.
		/// </summary>
		private static EraInfo[] japaneseEraInfo;
        public EraInfo(int startYear, int startMonth, int startDay, string eraName, string abbrevEraName, string englishEraName) {
            Ticks = new DateTime(startYear, startMonth, startDay).Ticks;
            EraName = eraName;
            AbbreviateEraName = abbrevEraName;
            EnglishEraName = englishEraName;
        }
        long Ticks { get; }
        public string EraName { get; }
        public string AbbreviateEraName { get; }
        public string EnglishEraName { get; }
        public static EraInfo[] JapaneseEraInfo {
			get {
                if (japaneseEraInfo == null) {
                    if (japaneseEraInfo == null)
                        japaneseEraInfo = new EraInfo[] { 
                            new EraInfo(2019, 5, 1, "令和", "令", "R"),
                            new EraInfo(1989, 1, 8, "平成", "平", "H"),
                            new EraInfo(1926, 12, 25, "昭和", "昭", "S"),
                            new EraInfo(1912, 7, 30, "大正", "大", "T"),
                            new EraInfo(1868, 1, 1, "明治", "明", "M")
                        };
                }
                return japaneseEraInfo;
            }
		}
	}
	#endregion
	#region NumberFormatYear
	class NumberFormatYear : NumberFormatDateBase {
		public NumberFormatYear(int count) : base(count) { }
		public override NumberFormatDesignator Designator { get { return NumberFormatDesignator.Year; } }
		/// <summary>
		/// Turns the serial into a date, takes its year in the chosen calendar and renders it with
		/// the context's digits.
		/// </summary>
		protected override void FormatCore(VariantValue value, NumberFormatContext context, NumberFormatResult result) {
            DateTime date = context.FromDateTimeSerialForMonthName(value.NumericValue);
            Calendar calendar = GetCalendar(context);
            int year = calendar.GetYear(date);
            char[] str = context.NumberToString(year);
			// Adds at most one zero, and only when the digit string is shorter than Count. For
			// example, year 5 with Count 2 becomes 05.
			if (str.Length < Count) {
				char zero = context.DigitToChar(0);
				result.Append(zero);
			}
			// Count 2 keeps the last two digits, so 2024 prints as 24; other counts print every
			// digit.
			if ((str.Length > 2) && (ShowTwoDidigts()))
				result.Append(str, str.Length - 2, 2);
			else
				result.Append(str);
		}
		protected virtual bool ShowTwoDidigts() {
			return Count == 2;
		}
		/// <summary>
		/// Persian and Japanese lunisolar calendars are replaced by a localized Gregorian calendar;
		/// any other calendar is used as given.
		/// </summary>
		protected virtual Calendar GetCalendar(NumberFormatContext context) {
            Calendar calendar = context.Calendar;
            if (calendar is PersianCalendar || calendar is JapaneseLunisolarCalendar)
				return new GregorianCalendar(GregorianCalendarTypes.Localized);
			else
                return calendar;
		}
		public override int GetHashCode() {
			return base.GetHashCode();
		}
		public override bool Equals(object obj) {
			NumberFormatYear nfy = obj as NumberFormatYear;
			if ((nfy == null) || (Count != nfy.Count))
				return false;
			return true;
		}
		public override INumberFormatElement Clone() {
			return new NumberFormatYear(Count);
		}
	}
	class NumberFormatInvariantYear : NumberFormatYear {
		public NumberFormatInvariantYear(int count) : base(count) { }
		public override NumberFormatDesignator Designator { get { return NumberFormatDesignator.InvariantYear; } }
		/// <summary>
		/// Always prints the full year, even for Count 2.
		/// </summary>
		protected override bool ShowTwoDidigts() {
			return false;
		}
		protected override Calendar GetCalendar(NumberFormatContext context) {
            Calendar calendar = context.Calendar;
            // Korean, Thai Buddhist, Persian and Japanese lunisolar calendars fall back to
            // Gregorian. Otherwise an explicit Japanese language switches to the Japanese
            // calendar, so the year is counted within its era.
            if ((calendar is KoreanCalendar) || (calendar is ThaiBuddhistCalendar) || (calendar is PersianCalendar) || (calendar is JapaneseLunisolarCalendar))
                return new GregorianCalendar(GregorianCalendarTypes.Localized);
            else if (context.ExplicitJapaneseLanguage)
                return new JapaneseCalendar();
            else
			    return calendar;
		}
		public override int GetHashCode() {
			return base.GetHashCode();
		}
		public override bool Equals(object obj) {
			NumberFormatInvariantYear nfy = obj as NumberFormatInvariantYear;
			if ((nfy == null) || (Count != nfy.Count))
				return false;
			return true;
		}
		public override INumberFormatElement Clone() {
			return new NumberFormatInvariantYear(Count);
		}
	}
	class NumberFormatThaiYear : NumberFormatYear {
		public NumberFormatThaiYear(int count) : base(count) { }
		public override NumberFormatDesignator Designator { get { return NumberFormatDesignator.ThaiYear; } }
		protected override Calendar GetCalendar(NumberFormatContext context) {
			// Without a locale the Thai Buddhist calendar is used. With one, only Thai Buddhist,
			// Hijri, Um Al Qura, Hebrew and Persian calendars are kept, and every other calendar
			// becomes Gregorian.
			if (!context.HasLocale)
				return new ThaiBuddhistCalendar();
            Calendar calendar = context.Calendar;
            if ((calendar is ThaiBuddhistCalendar) || (calendar is HijriCalendar) || (calendar is UmAlQuraCalendar) || (calendar is HebrewCalendar) || (calendar is PersianCalendar))
                return calendar;
            else
                return new GregorianCalendar(GregorianCalendarTypes.Localized);
        }
        public override int GetHashCode() {
			return base.GetHashCode();
		}
		public override bool Equals(object obj) {
			NumberFormatThaiYear nfy = obj as NumberFormatThaiYear;
			if ((nfy == null) || (Count != nfy.Count))
				return false;
			return true;
		}
		public override INumberFormatElement Clone() {
			return new NumberFormatThaiYear(Count);
		}
	}
	#endregion
	#region NumberFormatMonth
	class NumberFormatMonth : NumberFormatDateBase {
		public NumberFormatMonth(int count) : base(count) { }
		public override NumberFormatDesignator Designator { get { return NumberFormatDesignator.Month; } }
		protected override void FormatCore(VariantValue value, NumberFormatContext context, NumberFormatResult result) {
            DateTime date = context.FromDateTimeSerialForMonthName(value.NumericValue);
            Calendar calendar = context.Calendar;
            // Months of a Persian calendar are taken from Gregorian instead.
            if (calendar is PersianCalendar)
                calendar = new GregorianCalendar(GregorianCalendarTypes.Localized);
            int month = calendar.GetMonth(date);
			// Count 1 or 2 prints the month number; Count 2 adds a leading zero below 10.
			if (Count <= 2) {
                char[] str = context.NumberToString(month);
				if ((Count == 2) && (month < 10)) {
					char zero = context.DigitToChar(0);
					result.Append(zero);
				}
				result.Append(str);
			}
			else {
				if (Count == 3) {
                    string name = context.Language.DateTimeFormat.GetAbbreviatedMonthName(month);
					int len = name.Length;
					// With no implicit language, an abbreviation whose only period is its last
					// character loses that period, so 'Jan.' becomes 'Jan'. A name containing two
					// periods keeps both.
					if ((context.LanguageImplicit == null) && name[len - 1] == '.' && name.Count(x => x == '.') == 1)
						len--;
					result.AppendText(name, len);
				}
				else {
                    // Counts of 4 or more use the full name from the context's month names; Count
                    // 5 writes only its first character.
                    string name = context.MonthNames.GetMonthName(month, context.Language);
					if (Count == 5)
						result.AppendText(name, 1);
					else
						result.AppendText(name);
				}
			}
		}
		public override int GetHashCode() {
			return base.GetHashCode();
		}
		public override bool Equals(object obj) {
			NumberFormatMonth nfm = obj as NumberFormatMonth;
			if ((nfm == null) || (Count != nfm.Count))
				return false;
			return true;
		}
		public override INumberFormatElement Clone() {
			return new NumberFormatMonth(Count);
		}
	}
	#endregion
	#region NumberFormatDayOfWeek
	class NumberFormatDayOfWeek : NumberFormatDateBase {
		public NumberFormatDayOfWeek(int count) : base(count) { }
		public override NumberFormatDesignator Designator { get { return NumberFormatDesignator.DayOfWeek; } }
		protected override void FormatCore(VariantValue value, NumberFormatContext context, NumberFormatResult result) {
			FormatCore(value, context, result, Count);
		}
		/// <summary>
		/// Shared with NumberFormatDay for counts above 2. Count 3 gives the abbreviated day name,
		/// and any other count the full name.
		/// </summary>
		internal static void FormatCore(VariantValue value, NumberFormatContext context, NumberFormatResult result, int count) {
            DayOfWeek day = context.FromDateTimeSerialForDayOfWeek(value.NumericValue).DayOfWeek;
			if (count == 3)
                result.AppendText(context.Language.DateTimeFormat.GetAbbreviatedDayName(day));
			else
                result.AppendText(context.Language.DateTimeFormat.GetDayName(day));
		}
		public override int GetHashCode() {
			return base.GetHashCode();
		}
		public override bool Equals(object obj) {
			NumberFormatDayOfWeek nfd = obj as NumberFormatDayOfWeek;
			if ((nfd == null) || (Count != nfd.Count))
				return false;
			return true;
		}
		public override INumberFormatElement Clone() {
			return new NumberFormatDayOfWeek(Count);
		}
	}
	#endregion
	#region NumberFormatDay
	class NumberFormatDay : NumberFormatDateBase {
		public NumberFormatDay(int count) : base(count) { }
		public override NumberFormatDesignator Designator { get { return NumberFormatDesignator.Day; } }
		protected override void FormatCore(VariantValue value, NumberFormatContext context, NumberFormatResult result) {
			// Counts up to 2 print the day number; longer tokens print the weekday through
			// NumberFormatDayOfWeek.
			if (Count <= 2) {
                double dateSerial = value.NumericValue;
                if (context.DateSystem == DateSystem.Date1900) {
                    // Excel considers that fractional part of the day with serial date less then 1 means 0 day
                    if (dateSerial < 1) {
                        char zero = context.DigitToChar(0);
                        // Writes Count zeros, for example 00 for Count 2.
                        result.Append(zero, Count);
                        return;
                    }
                    // Excel considers that there exists a day 1900/02/29, but the serial date conversion doesn't return it
                    else if ((int)dateSerial == 60) {
                        // Any serial whose whole part is 60 prints 29 directly; it needs no
                        // padding because 29 already has two digits.
                        char[] z = context.NumberToString(29);
                        result.Append(z);
                        return;
                    }
                }

                DateTime date = context.FromDateTimeSerial(dateSerial);
                // The day comes from the context calendar without substitution, unlike year and
                // month.
                int day = context.Calendar.GetDayOfMonth(date);
				if ((Count == 2) && (day < 10)) {
					char zero = context.DigitToChar(0);
					result.Append(zero);
				}
				char[] str = context.NumberToString(day);
				result.Append(str);
			}
			else
				NumberFormatDayOfWeek.FormatCore(value, context, result, Count);
		}
		public override int GetHashCode() {
			return base.GetHashCode();
		}
		public override bool Equals(object obj) {
			NumberFormatDay nfd = obj as NumberFormatDay;
			if ((nfd == null) || (Count != nfd.Count))
				return false;
			return true;
		}
		public override INumberFormatElement Clone() {
			return new NumberFormatDay(Count);
		}
	}
	#endregion
	#region NumberFormatAmPm
	/// <summary>
	/// Count 2 is the two-letter form and Count 1 the single-letter form. The case flags stay false
	/// for the two-letter form, so it always writes upper case.
	/// </summary>
	class NumberFormatAmPm : NumberFormatDateBase {
		readonly bool amIsLower;
		readonly bool pmIsLower;
		public NumberFormatAmPm() : base(2) { } // am/pm
		public NumberFormatAmPm(bool amIsLower, bool pmIsLower) : base(1) { //a/p or A/P
			this.amIsLower = amIsLower;
			this.pmIsLower = pmIsLower;
		}
		public override NumberFormatDesignator Designator { get { return NumberFormatDesignator.AmPm; } }
		public override void AppendFormat(StringBuilder builder, WorkbookDataContext context) {
			// Writes the invariant token, for example AM/PM for the two-letter form, or a/P when
			// only am is lower case.
			builder.Append(GetDesignatorNoCulture(true));
			builder.Append('/');
			builder.Append(GetDesignatorNoCulture(false));
		}
		protected override void FormatCore(VariantValue value, NumberFormatContext context, NumberFormatResult result) {
			double val = value.NumericValue;
           // Only the time fraction matters, and a fraction below 0.5 is AM. For example, 1.75
           // leaves 0.75, which is PM.
           val -= Math.Floor(val);
			result.AppendText(GetDesignator(val < 0.5, context.LanguageExplicit));
		}
		/// <summary>
		/// With an explicit language the culture's designators are used, falling back to AM or PM
		/// when the culture's string is empty. With no language, the invariant letters are used.
		/// </summary>
		protected virtual string GetDesignator(bool isAM, CultureInfo culture) {
			if (culture == null)
				return GetDesignatorNoCulture(isAM);
			else {
				string designator = isAM ? culture.DateTimeFormat.AMDesignator : culture.DateTimeFormat.PMDesignator;
				return !string.IsNullOrEmpty(designator) ? designator : (isAM ? "AM" : "PM");
			}
		}
		protected virtual string GetDesignatorNoCulture(bool isAM) {
			if (isAM)
				if (Count == 1)
					return amIsLower ? "a" : "A";
				else
					return amIsLower ? "am" : "AM";
			else
				if (Count == 1)
					return pmIsLower ? "p" : "P";
				else
					return pmIsLower ? "pm" : "PM";
		}
		public override int GetHashCode() {
			return CYMENEX.Office.Utils.HashCodeCalculator.CalcHashCode32(base.GetHashCode(), amIsLower ? 1 : 0, pmIsLower ? 1 : 0);
		}
		public override bool Equals(object obj) {
			NumberFormatAmPm nfap = obj as NumberFormatAmPm;
			if ((nfap == null) || (Count != nfap.Count) || (amIsLower != nfap.amIsLower) || (pmIsLower != nfap.pmIsLower))
				return false;
			return true;
		}
		public override INumberFormatElement Clone() {
			return (Count == 2) ? new NumberFormatAmPm() : new NumberFormatAmPm(amIsLower, pmIsLower);
		}
	}
	/// <summary>
	/// Always writes its own fixed AM and PM strings, whatever the culture.
	/// </summary>
	class NumberFormatAmPmChinese : NumberFormatAmPm {
		public NumberFormatAmPmChinese() { }
		public override NumberFormatDesignator Designator { get { return NumberFormatDesignator.AmPmChinese; } }
		protected override string GetDesignator(bool isAM, CultureInfo culture) {
			return GetDesignatorNoCulture(isAM);
		}
		protected override string GetDesignatorNoCulture(bool isAM) {
			if (isAM)
				return "上午";
			else
				return "下午";
		}
		public override int GetHashCode() {
			return base.GetHashCode();
		}
		public override bool Equals(object obj) {
			// The base Equals accepts any NumberFormatAmPm with matching fields, so this type
			// check stops a plain element from comparing equal.
			if (!base.Equals(obj))
				return false;
			return obj is NumberFormatAmPmChinese;
		}
		public override INumberFormatElement Clone() {
			return new NumberFormatAmPmChinese();
		}
	}
	#endregion
	#region NumberFormatMilliseconds
	class NumberFormatMilliseconds : NumberFormatDateBase {
		public NumberFormatMilliseconds(int count) : base(count) { }
		/// <summary>
		/// Reports the digit-zero designator, so the token is written as zero characters after a
		/// decimal separator.
		/// </summary>
		public override NumberFormatDesignator Designator { get { return NumberFormatDesignator.DigitZero; } }
		public override void AppendFormat(StringBuilder builder, WorkbookDataContext context) {
			NumberFormatDecimalSeparator.Instance.AppendFormat(builder, context);
			base.AppendFormat(builder, context);
		}
		protected override void FormatCore(VariantValue value, NumberFormatContext context, NumberFormatResult result) {
			int milliseconds = value.ToDateTime(context).Millisecond;
			// Count 2 rounds to hundredths and Count 1 to tenths, wrapping at 1000. For example,
			// 994 ms with Count 2 gives 999 / 10 = 99, while 996 ms gives 1001 % 1000 / 10 = 0.
			if (Count == 2)
				milliseconds = ((milliseconds + 5) % 1000) / 10;
			else if (Count == 1)
				milliseconds = ((milliseconds + 50) % 1000) / 100;
			NumberFormatDecimalSeparator.Instance.Format(value, context, result);
			// Pads to Count digits: Count 3 adds up to two zeros and Count 2 up to one. For
			// example, 7 ms with Count 3 prints 007.
			if (Count == 3 && milliseconds < 100) {
				char zero = context.DigitToChar(0);
				result.Append(zero);
			}
			if (Count >= 2 && milliseconds < 10) {
				char zero = context.DigitToChar(0);
				result.Append(zero);
			}
			char[] ms = context.NumberToString(milliseconds);
			result.Append(ms);
		}
		public override int GetHashCode() {
			return base.GetHashCode();
		}
		public override bool Equals(object obj) {
			NumberFormatMilliseconds nfms = obj as NumberFormatMilliseconds;
			if ((nfms == null) || (Count != nfms.Count))
				return false;
			return true;
		}
		public override INumberFormatElement Clone() {
			return new NumberFormatMilliseconds(Count);
		}
	}
	#endregion
	#region NumberFormatTimeBase
	abstract class NumberFormatTimeBase : NumberFormatDateBase {
		/// <summary>
		/// When true, the element prints the total elapsed amount and is written inside brackets.
		/// </summary>
		readonly bool elapsed;
		protected NumberFormatTimeBase(int count, bool elapsed)
			: base(count) {
			this.elapsed = elapsed;
		}
		public bool Elapsed { get { return elapsed; } }
		public override void AppendFormat(StringBuilder builder, WorkbookDataContext context) {
			if (elapsed) {
				builder.Append('[');
				base.AppendFormat(builder, context);
				builder.Append(']');
			}
			else
				base.AppendFormat(builder, context);
		}
		protected override void FormatCore(VariantValue value, NumberFormatContext context, NumberFormatResult result) {
			// Elapsed mode converts the whole serial into total units and the cast truncates, so
			// 1.5 as days gives 36 hours. Otherwise only the clock component of the date is used.
			long time = Elapsed ? (long)GetTimeElapsed(value.NumericValue) : GetTime(value.ToDateTime(context));
			// Only Count 2 pads, so hour 5 prints as 5 with one letter and as 05 with two.
			if (Count == 2 && time < 10) {
				char zero = context.DigitToChar(0);
				result.Append(zero);
			}
			char[] ts = context.NumberToString(time);
			result.Append(ts);
		}
		protected abstract double GetTimeElapsed(double value);
		protected abstract int GetTime(DateTime time);
		public override int GetHashCode() {
			return CYMENEX.Office.Utils.HashCodeCalculator.CalcHashCode32(base.GetHashCode(), elapsed ? 1 : 0);
		}
	}
	#endregion
	#region NumberFormatHours
	class NumberFormatHours : NumberFormatTimeBase {
        bool is12HourTime;
		public NumberFormatHours(int count, bool elapsed, bool is12HourTime) : base(count, elapsed) {
            this.is12HourTime = is12HourTime;
        }
		public override NumberFormatDesignator Designator { get { return NumberFormatDesignator.Hour; } }
        public bool Is12HourTime { get { return is12HourTime; }set {is12HourTime = value; } }
		protected override double GetTimeElapsed(double value) {
            return TimeSpanHelper.FromDays(value).TotalHours;
		}
		protected override int GetTime(DateTime time) {
            int hour = time.Hour;
            // Maps hours to 1 through 12, so hour 0 becomes 12 and hour 13 becomes 1.
            if (Is12HourTime) {
                hour %= 12;
                if (hour == 0)
                    hour = 12;
            }
            return hour;
        }
        public override int GetHashCode() {
            return CYMENEX.Office.Utils.HashCodeCalculator.CalcHashCode32(base.GetHashCode(), is12HourTime ? 1 : 0);
        }
        public override bool Equals(object obj) {
            NumberFormatHours nfh = obj as NumberFormatHours;
            // Two hour elements are equal only if count, elapsed mode and 12-hour flag all match;
            // the flag can be changed later through the property.
            if ((nfh == null) || (Count != nfh.Count) || (Elapsed != nfh.Elapsed) || (is12HourTime != nfh.is12HourTime))
                return false;
            return true;
        }
        public override INumberFormatElement Clone() {
            return new NumberFormatHours(Count, Elapsed, is12HourTime);
        }
    }
	#endregion
	#region NumberFormatMinutes
	class NumberFormatMinutes : NumberFormatTimeBase {
		public NumberFormatMinutes(int count, bool elapsed) : base(count, elapsed) { }
		public override NumberFormatDesignator Designator { get { return NumberFormatDesignator.Minute; } }
		protected override double GetTimeElapsed(double value) {
			return TimeSpanHelper.FromDays(value).TotalMinutes;
		}
		protected override int GetTime(DateTime time) {
			return time.Minute;
		}
		public override int GetHashCode() {
			return base.GetHashCode();
		}
		public override bool Equals(object obj) {
			NumberFormatMinutes nfm = obj as NumberFormatMinutes;
			if ((nfm == null) || (Count != nfm.Count) || (Elapsed != nfm.Elapsed))
				return false;
			return true;
		}
		public override INumberFormatElement Clone() {
			return new NumberFormatMinutes(Count, Elapsed);
		}
	}
	#endregion
	#region NumberFormatSeconds
	class NumberFormatSeconds : NumberFormatTimeBase {
		public NumberFormatSeconds(int count, bool elapsed) : base(count, elapsed) { }
		public override NumberFormatDesignator Designator { get { return NumberFormatDesignator.Second; } }
		protected override double GetTimeElapsed(double value) {
			return TimeSpanHelper.FromDays(value).TotalSeconds;
		}
		protected override int GetTime(DateTime time) {
			return time.Second;
		}
		public override int GetHashCode() {
			return base.GetHashCode();
		}
		public override bool Equals(object obj) {
			NumberFormatSeconds nfms = obj as NumberFormatSeconds;
			if ((nfms == null) || (Count != nfms.Count) || (Elapsed != nfms.Elapsed))
				return false;
			return true;
		}
		public override INumberFormatElement Clone() {
			return new NumberFormatSeconds(Count, Elapsed);
		}
	}
	#endregion
}
