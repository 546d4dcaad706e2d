/*
 * Turns a spreadsheet number-format string into an INumberFormat built from per-section
 * SimpleNumberFormat objects, or into null when the string is rejected. Parse hands off to
 * ParseCore, which appends a ';' and walks the string one character at a time. Each character is
 * mapped to a NumberFormatDesignator through the localization's Designators map and sent to a
 * handler taken from one of seven dispatch tables. The first significant character of a section
 * starts a sub-parser (date/time, numeric, exponent, fraction, text or general) with its own loop
 * and table, which runs to the section's ';', where an end-of-part handler builds the section
 * object. All handlers share one NumberFormatParserContext holding the scan position, the elements
 * of the open section, conditions, color, locale and an errorState flag that makes every loop
 * return null; the finished sections are then wrapped in a conditional or complex format, or may
 * be swapped for shared predefined ones.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Globalization;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Model.NumberFormatting {
    /// <summary>
    /// Keeps only the seven dispatch tables and the allowed color list, all filled in the
    /// constructor; every piece of per-parse state lives in the NumberFormatParserContext that each
    /// Parse call creates, so nothing from one parse reaches the next through this object.
    /// </summary>
    public class NumberFormatParser {
        /// <summary>
        /// Shared scratch state for one Parse call: handlers and sub-parsers read and write these
        /// fields instead of passing values, so the order in which handlers run decides what each
        /// one sees. The numeric and date/time sub-parsers reset their own counters when they
        /// start, while color and locale are reset by ClearLocalsOnEndOfPart at each section end.
        /// </summary>
        class NumberFormatParserContext {
            readonly WorkbookDataContext context;

            /// <summary>
            /// The text being scanned, with the ';' that ParseCore appends, so the last section
            /// also ends at a ';' like the others.
            /// </summary>
            internal string formatString;

            /// <summary>
            /// Finished sections in source order; their count decides which condition slot a
            /// bracketed comparison fills and whether a numeric section is the negative one.
            /// </summary>
            internal List<SimpleNumberFormat> formats;
            /// <summary>
            /// Elements of the open section; ParseCore hands the finished section the current list
            /// and then starts a new one, so later elements never land in an earlier section.
            /// </summary>
            internal List<INumberFormatElement> elements;
            /// <summary>
            /// Comparisons from brackets such as [&gt;100]: TryParseExpr fills firstCondition while
            /// no section is finished and secondCondition while exactly one is.
            /// </summary>
            internal NumberFormatExprCondition firstCondition, secondCondition;
            /// <summary>
            /// Color bracket of the open section; CheckNumberFormatColor raises errorState when a
            /// section names a second color, and ClearLocalsOnEndOfPart clears it at every section
            /// end.
            /// </summary>
            internal NumberFormatCondition color;
            /// <summary>
            /// Locale bracket of the open section; besides being passed to each section object, it
            /// lets TryCreateLocaleBasedFormat replace the section with a system date or time
            /// format.
            /// </summary>
            internal NumberFormatDisplayLocaleId locale;
            /// <summary>
            /// Set when a section is finished; ParseCore moves it into formats and sets it back to
            /// null, which is how the main loop tells a finished section from an open one.
            /// </summary>
            internal SimpleNumberFormat part;
            /// <summary>
            /// Scratch slot for backward scans and bracket parsing; it carries no meaning from one
            /// handler call to the next.
            /// </summary>
            internal INumberFormatElement element;

            /// <summary>
            /// Handlers that consume several characters leave this on the last one they used,
            /// because every loop increments it after the handler returns.
            /// </summary>
            internal int currentIndex;
            /// <summary>
            /// Sub-parser loops test this for ';' after each handler to see that the section ended;
            /// GetDateTimeBlockLength also lowercases it in place.
            /// </summary>
            internal char currentSymbol;
            /// <summary>
            /// Once set by any handler, every loop returns null at its next check and Parse yields
            /// null.
            /// </summary>
            internal bool errorState;

            /// <summary>
            /// Designator of the current character after its Condition bit has been removed, and
            /// the handler chosen for it.
            /// </summary>
            internal NumberFormatDesignator designator;
            internal NumberFormatDesignatorParseMethod designatorParser;

            /// <summary>
            /// elapsed records that a bracketed elapsed unit such as [h] was seen in this date/time
            /// section, which allows no second one and no AM/PM marker; hasMilliseconds is passed
            /// to DateTimeNumberFormat.
            /// </summary>
            internal bool elapsed, hasMilliseconds;
            /// <summary>
            /// Run length of the last date/time letter block; OnMilisecondCore briefly stores a
            /// start index here before turning it into a digit count.
            /// </summary>
            internal int elementLength;

            /// <summary>
            /// Marks the numeric section being built as the negative-number section; set by
            /// TryParseExpr and by the end-of-part handlers.
            /// </summary>
            internal bool isNegativePart;

            /// <summary>
            /// Set by BeforeDigit when exactly one group separator stands between two digit
            /// placeholders, as in #,##0.
            /// </summary>
            internal bool grouping;
            /// <summary>
            /// After a decimal separator, digit placeholders count as decimals instead of integer
            /// digits.
            /// </summary>
            internal bool isDecimal;
            /// <summary>
            /// Number of group separators right after the last digit placeholder, kept to the end
            /// as a scaling count (0,, gives 2); in fraction sections it is reused as the element
            /// count after the latest denominator character.
            /// </summary>
            internal int displayFactor;
            /// <summary>
            /// Number of percent signs in the section.
            /// </summary>
            internal int percentCount;
            /// <summary>
            /// integerCount collects closed runs of integer placeholders; decimalCount counts
            /// placeholders after the decimal separator.
            /// </summary>
            internal int integerCount, decimalCount;
            /// <summary>
            /// Placeholders in the current unbroken run; BeforeDigit moves it into integerCount
            /// when a non-digit element interrupts, so before a fraction separator it holds the
            /// numerator digits.
            /// </summary>
            internal int dividentCount;
            /// <summary>
            /// Element index of the first decimal separator and of the element just before the last
            /// digit run, both -1 when absent.
            /// </summary>
            internal int decimalSeparatorIndex, preFractionIndex;

            /// <summary>
            /// explicitSign records a '+' after E; expCount counts exponent placeholders and
            /// expIndex is the element index where they start.
            /// </summary>
            internal bool explicitSign;
            internal int expCount;
            internal int expIndex;

            /// <summary>
            /// Placeholder count of the fraction denominator, and an explicit denominator built
            /// digit by digit using divisorPow as the place value.
            /// </summary>
            internal int divisorCount;
            internal int divisor;
            internal int divisorPow;
            /// <summary>
            /// Element index where the denominator begins; ParseGeneral reuses this field for the
            /// position of the general designator.
            /// </summary>
            internal int fractionSeparatorIndex;

            public NumberFormatParserContext(WorkbookDataContext context) { this.context = context; }

            /// <summary>
            /// When the workbook context sets this, parsed sections are never replaced by the
            /// shared predefined formats.
            /// </summary>
            internal bool SuppressAreSameChecks { get { return context.SuppressSameNumberFormatChecks; } }
            internal NumberFormatLocalization Localization { get { return context.NumberFormatLocalizer.Localization; } }
            internal WorkbookDataContext Context { get { return context; } }
        }

        /// <summary>
        /// Single handler signature used by all dispatch tables; handlers communicate only through
        /// the context.
        /// </summary>
        delegate void NumberFormatDesignatorParseMethod(NumberFormatParserContext parserContext);

        /// <summary>
        /// One table per parsing state: parseMethods at top level before a section's kind is known,
        /// parseMethods2 for date/time sections, parseMethods3 for numeric sections, parseMethods4
        /// for exponent digits, parseMethods5 for fraction denominators, parseMethods6 for text
        /// sections and parseMethods7 for general sections. The same designator can be a literal in
        /// one state, an error in another and a token in a third.
        /// </summary>
        readonly Dictionary<NumberFormatDesignator, NumberFormatDesignatorParseMethod> parseMethods;
        readonly Dictionary<NumberFormatDesignator, NumberFormatDesignatorParseMethod> parseMethods2;
        readonly Dictionary<NumberFormatDesignator, NumberFormatDesignatorParseMethod> parseMethods3;
        readonly Dictionary<NumberFormatDesignator, NumberFormatDesignatorParseMethod> parseMethods4;
        readonly Dictionary<NumberFormatDesignator, NumberFormatDesignatorParseMethod> parseMethods5;
        readonly Dictionary<NumberFormatDesignator, NumberFormatDesignatorParseMethod> parseMethods6;
        readonly Dictionary<NumberFormatDesignator, NumberFormatDesignatorParseMethod> parseMethods7;

        /// <summary>
        /// Colors accepted by name inside brackets; any other name is only accepted in the Color1
        /// to Color56 index form.
        /// </summary>
        readonly List<Color> AllowedColors = new List<Color>() { DXColor.Red, DXColor.Black, DXColor.White, DXColor.Blue,
            DXColor.Magenta, DXColor.Yellow, DXColor.Cyan, DXColor.Green };

        /// <summary>
        /// Fills the tables. Entries for ChineseTraditionalSeason2 and ChineseTraditionalHour read
        /// back the handler already stored for another key in the same table, so they must be added
        /// after that key or the indexer throws KeyNotFoundException.
        /// </summary>
        public NumberFormatParser() {
            this.parseMethods = new Dictionary<NumberFormatDesignator, NumberFormatDesignatorParseMethod>();
            // Top-level table: date/time, digit, decimal, percent and at designators start the
            // matching sub-parser at the same index, so it handles this character again with its
            // own table; plain characters and group or time separators before that point become
            // literal elements.
            parseMethods.Add(NumberFormatDesignator.BuddhistEra, OnDateTimeSymbol);
            parseMethods.Add(NumberFormatDesignator.ChineseSimplifiedSeason, OnDateTimeSymbol);
            parseMethods.Add(NumberFormatDesignator.ChineseTraditionalSeason, OnDateTimeSymbol);
            parseMethods.Add(NumberFormatDesignator.ChineseTraditionalSeason2, parseMethods[NumberFormatDesignator.ChineseSimplifiedSeason]);
            parseMethods.Add(NumberFormatDesignator.AmPmChinese, OnDateTimeSymbol);
            parseMethods.Add(NumberFormatDesignator.Asterisk, OnAsterisk);
            parseMethods.Add(NumberFormatDesignator.At, OnAt);
            parseMethods.Add(NumberFormatDesignator.Backslash, OnBackslash);
            parseMethods.Add(NumberFormatDesignator.Bracket, OnBracket);
            // A date separator, exponent or fraction separator cannot come before the character
            // that fixes the section's kind, so here they end the parse with an error.
            parseMethods.Add(NumberFormatDesignator.DateSeparator, OnError);
            parseMethods.Add(NumberFormatDesignator.Day, OnDateTimeSymbol);
            parseMethods.Add(NumberFormatDesignator.ChineseSimplifiedDay, OnDateTimeSymbol);
            // A run of three or more day-of-week letters is added and starts a date/time section;
            // otherwise only this one character becomes literal text.
            parseMethods.Add(NumberFormatDesignator.DayOfWeek, OnDayOfWeekOrDefault);
            parseMethods.Add(NumberFormatDesignator.Default, OnDefault);
            parseMethods.Add(NumberFormatDesignator.DecimalSeparator, OnNumericSymbol);
            parseMethods.Add(NumberFormatDesignator.DigitEmpty, OnNumericSymbol);
            parseMethods.Add(NumberFormatDesignator.DigitSpace, OnNumericSymbol);
            parseMethods.Add(NumberFormatDesignator.DigitZero, OnNumericSymbol);
            parseMethods.Add(NumberFormatDesignator.EndOfPart, OnEndOfPart);
            parseMethods.Add(NumberFormatDesignator.Exponent, OnError);
            parseMethods.Add(NumberFormatDesignator.FractionOrDateSeparator, OnError);
            parseMethods.Add(NumberFormatDesignator.GroupSeparator, OnDefault);
            parseMethods.Add(NumberFormatDesignator.Hour, OnDateTimeSymbol);
            parseMethods.Add(NumberFormatDesignator.ChineseTraditionalHour, parseMethods[NumberFormatDesignator.Hour]);
            parseMethods.Add(NumberFormatDesignator.InvariantYear, OnDateTimeSymbol);
            parseMethods.Add(NumberFormatDesignator.JapaneseEra, OnDateTimeSymbol);
            parseMethods.Add(NumberFormatDesignator.ChineseSimplifiedMonth, OnDateTimeSymbol);
            parseMethods.Add(NumberFormatDesignator.Minute, OnDateTimeSymbol);
            parseMethods.Add(NumberFormatDesignator.Month, OnDateTimeSymbol);
            parseMethods.Add(NumberFormatDesignator.Percent, OnNumericSymbol);
            parseMethods.Add(NumberFormatDesignator.Quote, OnQuote);
            parseMethods.Add(NumberFormatDesignator.Second, OnDateTimeSymbol);
            parseMethods.Add(NumberFormatDesignator.ThaiYear, OnDateTimeSymbol);
            parseMethods.Add(NumberFormatDesignator.TimeSeparator, OnDefault);
            parseMethods.Add(NumberFormatDesignator.Underline, OnUnderline);
            parseMethods.Add(NumberFormatDesignator.Year, OnDateTimeSymbol);

            // Date/time table: letters become year, month, day, hour, minute, second, era or AM/PM
            // elements, brackets may also hold an elapsed unit, and digit placeholders, exponent
            // and percent are errors.
            this.parseMethods2 = new Dictionary<NumberFormatDesignator, NumberFormatDesignatorParseMethod>();
            parseMethods2.Add(NumberFormatDesignator.BuddhistEra, OnAmPmOrDayOfWeek);
            parseMethods2.Add(NumberFormatDesignator.ChineseSimplifiedSeason, OnAmPmOrMonth);
            parseMethods2.Add(NumberFormatDesignator.ChineseTraditionalSeason, OnAmPmOrYear);
            parseMethods2.Add(NumberFormatDesignator.ChineseTraditionalSeason2, parseMethods2[NumberFormatDesignator.ChineseSimplifiedSeason]);
            parseMethods2.Add(NumberFormatDesignator.AmPmChinese, OnAmPmChinese);
            parseMethods2.Add(NumberFormatDesignator.Asterisk, OnAsterisk);
            parseMethods2.Add(NumberFormatDesignator.At, OnError);
            parseMethods2.Add(NumberFormatDesignator.Backslash, OnBackslash);
            parseMethods2.Add(NumberFormatDesignator.Bracket, OnBracket2);
            parseMethods2.Add(NumberFormatDesignator.DateSeparator, OnDateSeparator);
            parseMethods2.Add(NumberFormatDesignator.Day, OnDay);
            parseMethods2.Add(NumberFormatDesignator.ChineseSimplifiedDay, OnDay);
            parseMethods2.Add(NumberFormatDesignator.DayOfWeek, OnDayOfWeekOrDefault2);
            parseMethods2.Add(NumberFormatDesignator.Default, OnDefault);
            // A decimal separator followed by zeros becomes a milliseconds element; with no zero
            // after it, it stays literal.
            parseMethods2.Add(NumberFormatDesignator.DecimalSeparator, OnMilisecond);
            parseMethods2.Add(NumberFormatDesignator.DigitEmpty, OnError);
            parseMethods2.Add(NumberFormatDesignator.DigitSpace, OnError);
            parseMethods2.Add(NumberFormatDesignator.DigitZero, OnError);
            parseMethods2.Add(NumberFormatDesignator.EndOfPart, OnEndOfPart2);
            parseMethods2.Add(NumberFormatDesignator.Exponent, OnError);
            // FractionOrDateSeparator adds NumberFormatDefaultDateSeparator.Instance here, while
            // DateSeparator adds NumberFormatDateSeparator.Instance.
            parseMethods2.Add(NumberFormatDesignator.FractionOrDateSeparator, OnDefaultDateSeparator);
            parseMethods2.Add(NumberFormatDesignator.GroupSeparator, OnDefault);
            parseMethods2.Add(NumberFormatDesignator.Hour, OnHour);
            parseMethods2.Add(NumberFormatDesignator.ChineseTraditionalHour, parseMethods2[NumberFormatDesignator.Hour]);
            parseMethods2.Add(NumberFormatDesignator.InvariantYear, OnInvariantYear);
            parseMethods2.Add(NumberFormatDesignator.JapaneseEra, OnJapaneseEra);
            parseMethods2.Add(NumberFormatDesignator.ChineseSimplifiedMonth, OnMonthOrMinute);
            parseMethods2.Add(NumberFormatDesignator.Minute, OnMinute);
            parseMethods2.Add(NumberFormatDesignator.Month, OnMonth);
            parseMethods2.Add(NumberFormatDesignator.Percent, OnError);
            parseMethods2.Add(NumberFormatDesignator.Quote, OnQuote);
            parseMethods2.Add(NumberFormatDesignator.Second, OnSecond);
            parseMethods2.Add(NumberFormatDesignator.ThaiYear, OnThaiYear);
            parseMethods2.Add(NumberFormatDesignator.TimeSeparator, OnTimeSeparator);
            parseMethods2.Add(NumberFormatDesignator.Underline, OnUnderline);
            parseMethods2.Add(NumberFormatDesignator.Year, OnYear);

            // Numeric table: placeholders, decimal, group and fraction separators, exponent and
            // percent are tokens; every date/time letter is an error.
            this.parseMethods3 = new Dictionary<NumberFormatDesignator, NumberFormatDesignatorParseMethod>();
            parseMethods3.Add(NumberFormatDesignator.BuddhistEra, OnError);
            parseMethods3.Add(NumberFormatDesignator.ChineseSimplifiedSeason, OnError);
            parseMethods3.Add(NumberFormatDesignator.ChineseTraditionalSeason, OnError);
            parseMethods3.Add(NumberFormatDesignator.ChineseTraditionalSeason2, parseMethods3[NumberFormatDesignator.ChineseSimplifiedSeason]);
            parseMethods3.Add(NumberFormatDesignator.AmPmChinese, OnError);
            parseMethods3.Add(NumberFormatDesignator.Asterisk, OnAsterisk);
            parseMethods3.Add(NumberFormatDesignator.At, OnError);
            parseMethods3.Add(NumberFormatDesignator.Backslash, OnBackslash);
            parseMethods3.Add(NumberFormatDesignator.Bracket, OnBracket3);
            parseMethods3.Add(NumberFormatDesignator.DateSeparator, OnError);
            parseMethods3.Add(NumberFormatDesignator.Day, OnError);
            parseMethods3.Add(NumberFormatDesignator.ChineseSimplifiedDay, OnError);
            // A day-of-week run inside a non-date section is rejected, while a shorter run of that
            // letter is literal text.
            parseMethods3.Add(NumberFormatDesignator.DayOfWeek, OnDayOfWeekOrDefault3);
            parseMethods3.Add(NumberFormatDesignator.Default, OnDefault);
            parseMethods3.Add(NumberFormatDesignator.DecimalSeparator, OnDecimalSeparator);
            parseMethods3.Add(NumberFormatDesignator.DigitEmpty, OnDigitEmpty);
            parseMethods3.Add(NumberFormatDesignator.DigitSpace, OnDigitSpace);
            parseMethods3.Add(NumberFormatDesignator.DigitZero, OnDigitZero);
            parseMethods3.Add(NumberFormatDesignator.EndOfPart, OnEndOfPart3);
            parseMethods3.Add(NumberFormatDesignator.Exponent, OnExponent);
            parseMethods3.Add(NumberFormatDesignator.FractionOrDateSeparator, OnFractionSeparator);
            parseMethods3.Add(NumberFormatDesignator.GroupSeparator, OnGroupSeparator);
            parseMethods3.Add(NumberFormatDesignator.Hour, OnError);
            parseMethods3.Add(NumberFormatDesignator.ChineseTraditionalHour, parseMethods3[NumberFormatDesignator.Hour]);
            parseMethods3.Add(NumberFormatDesignator.InvariantYear, OnError);
            parseMethods3.Add(NumberFormatDesignator.JapaneseEra, OnError);
            parseMethods3.Add(NumberFormatDesignator.ChineseSimplifiedMonth, OnError);
            parseMethods3.Add(NumberFormatDesignator.Minute, OnError);
            parseMethods3.Add(NumberFormatDesignator.Month, OnError);
            parseMethods3.Add(NumberFormatDesignator.Percent, OnPercent);
            parseMethods3.Add(NumberFormatDesignator.Quote, OnQuote);
            parseMethods3.Add(NumberFormatDesignator.Second, OnError);
            parseMethods3.Add(NumberFormatDesignator.ThaiYear, OnError);
            parseMethods3.Add(NumberFormatDesignator.TimeSeparator, OnError);
            parseMethods3.Add(NumberFormatDesignator.Underline, OnUnderline);
            parseMethods3.Add(NumberFormatDesignator.Year, OnError);

            // Exponent table, used after E+ or E-: placeholders only count exponent digits,
            // percent and group separators are literal, and another exponent, a fraction separator
            // or a date/time letter is an error.
            this.parseMethods4 = new Dictionary<NumberFormatDesignator, NumberFormatDesignatorParseMethod>();
            parseMethods4.Add(NumberFormatDesignator.BuddhistEra, OnError);
            parseMethods4.Add(NumberFormatDesignator.ChineseSimplifiedSeason, OnError);
            parseMethods4.Add(NumberFormatDesignator.ChineseTraditionalSeason, OnError);
            parseMethods4.Add(NumberFormatDesignator.ChineseTraditionalSeason2, parseMethods4[NumberFormatDesignator.ChineseSimplifiedSeason]);
            parseMethods4.Add(NumberFormatDesignator.AmPmChinese, OnError);
            parseMethods4.Add(NumberFormatDesignator.Asterisk, OnAsterisk);
            parseMethods4.Add(NumberFormatDesignator.At, OnError);
            parseMethods4.Add(NumberFormatDesignator.Backslash, OnBackslash);
            parseMethods4.Add(NumberFormatDesignator.Bracket, OnBracket3);
            parseMethods4.Add(NumberFormatDesignator.DateSeparator, OnError);
            parseMethods4.Add(NumberFormatDesignator.Day, OnError);
            parseMethods4.Add(NumberFormatDesignator.ChineseSimplifiedDay, OnError);
            parseMethods4.Add(NumberFormatDesignator.DayOfWeek, OnDayOfWeekOrDefault3);
            parseMethods4.Add(NumberFormatDesignator.Default, OnDefault);
            parseMethods4.Add(NumberFormatDesignator.DecimalSeparator, OnDecimalSeparator);
            parseMethods4.Add(NumberFormatDesignator.DigitEmpty, OnDigitEmpty4);
            parseMethods4.Add(NumberFormatDesignator.DigitSpace, OnDigitSpace4);
            parseMethods4.Add(NumberFormatDesignator.DigitZero, OnDigitZero4);
            parseMethods4.Add(NumberFormatDesignator.EndOfPart, OnEndOfPart4);
            parseMethods4.Add(NumberFormatDesignator.Exponent, OnError);
            parseMethods4.Add(NumberFormatDesignator.FractionOrDateSeparator, OnError);
            parseMethods4.Add(NumberFormatDesignator.GroupSeparator, OnDefault);
            parseMethods4.Add(NumberFormatDesignator.Hour, OnError);
            parseMethods4.Add(NumberFormatDesignator.ChineseTraditionalHour, parseMethods4[NumberFormatDesignator.Hour]);
            parseMethods4.Add(NumberFormatDesignator.InvariantYear, OnError);
            parseMethods4.Add(NumberFormatDesignator.JapaneseEra, OnError);
            parseMethods4.Add(NumberFormatDesignator.ChineseSimplifiedMonth, OnError);
            parseMethods4.Add(NumberFormatDesignator.Minute, OnError);
            parseMethods4.Add(NumberFormatDesignator.Month, OnError);
            parseMethods4.Add(NumberFormatDesignator.Percent, OnDefault);
            parseMethods4.Add(NumberFormatDesignator.Quote, OnQuote);
            parseMethods4.Add(NumberFormatDesignator.Second, OnError);
            parseMethods4.Add(NumberFormatDesignator.ThaiYear, OnError);
            parseMethods4.Add(NumberFormatDesignator.TimeSeparator, OnError);
            parseMethods4.Add(NumberFormatDesignator.Underline, OnUnderline);
            parseMethods4.Add(NumberFormatDesignator.Year, OnError);

            // Fraction table, used after the fraction separator: placeholders belong to the
            // denominator, percent still counts, and a decimal or second fraction separator is an
            // error.
            this.parseMethods5 = new Dictionary<NumberFormatDesignator, NumberFormatDesignatorParseMethod>();
            parseMethods5.Add(NumberFormatDesignator.BuddhistEra, OnError);
            parseMethods5.Add(NumberFormatDesignator.ChineseSimplifiedSeason, OnError);
            parseMethods5.Add(NumberFormatDesignator.ChineseTraditionalSeason, OnError);
            parseMethods5.Add(NumberFormatDesignator.ChineseTraditionalSeason2, parseMethods5[NumberFormatDesignator.ChineseSimplifiedSeason]);
            parseMethods5.Add(NumberFormatDesignator.AmPmChinese, OnError);
            parseMethods5.Add(NumberFormatDesignator.Asterisk, OnAsterisk);
            parseMethods5.Add(NumberFormatDesignator.At, OnError);
            parseMethods5.Add(NumberFormatDesignator.Backslash, OnBackslash);
            parseMethods5.Add(NumberFormatDesignator.Bracket, OnBracket3);
            parseMethods5.Add(NumberFormatDesignator.DateSeparator, OnError);
            parseMethods5.Add(NumberFormatDesignator.Day, OnError);
            parseMethods5.Add(NumberFormatDesignator.ChineseSimplifiedDay, OnError);
            parseMethods5.Add(NumberFormatDesignator.DayOfWeek, OnDayOfWeekOrDefault3);
            parseMethods5.Add(NumberFormatDesignator.Default, OnDefault);
            parseMethods5.Add(NumberFormatDesignator.DecimalSeparator, OnError);
            parseMethods5.Add(NumberFormatDesignator.DigitEmpty, OnDigitEmpty5);
            parseMethods5.Add(NumberFormatDesignator.DigitSpace, OnDigitSpace5);
            parseMethods5.Add(NumberFormatDesignator.DigitZero, OnDigitZero5);
            parseMethods5.Add(NumberFormatDesignator.EndOfPart, OnEndOfPart5);
            parseMethods5.Add(NumberFormatDesignator.Exponent, OnError);
            parseMethods5.Add(NumberFormatDesignator.FractionOrDateSeparator, OnError);
            parseMethods5.Add(NumberFormatDesignator.GroupSeparator, OnDefault);
            parseMethods5.Add(NumberFormatDesignator.Hour, OnError);
            parseMethods5.Add(NumberFormatDesignator.ChineseTraditionalHour, parseMethods5[NumberFormatDesignator.Hour]);
            parseMethods5.Add(NumberFormatDesignator.InvariantYear, OnError);
            parseMethods5.Add(NumberFormatDesignator.JapaneseEra, OnError);
            parseMethods5.Add(NumberFormatDesignator.ChineseSimplifiedMonth, OnError);
            parseMethods5.Add(NumberFormatDesignator.Minute, OnError);
            parseMethods5.Add(NumberFormatDesignator.Month, OnError);
            parseMethods5.Add(NumberFormatDesignator.Percent, OnPercent);
            parseMethods5.Add(NumberFormatDesignator.Quote, OnQuote);
            parseMethods5.Add(NumberFormatDesignator.Second, OnError);
            parseMethods5.Add(NumberFormatDesignator.ThaiYear, OnError);
            parseMethods5.Add(NumberFormatDesignator.TimeSeparator, OnError);
            parseMethods5.Add(NumberFormatDesignator.Underline, OnUnderline);
            parseMethods5.Add(NumberFormatDesignator.Year, OnError);

            // Text table: the at sign inserts the text content, literals, quotes, escapes, fill,
            // spacing and brackets are allowed, and digit placeholders, percent and date/time
            // letters are errors.
            this.parseMethods6 = new Dictionary<NumberFormatDesignator, NumberFormatDesignatorParseMethod>();
            parseMethods6.Add(NumberFormatDesignator.BuddhistEra, OnError);
            parseMethods6.Add(NumberFormatDesignator.ChineseSimplifiedSeason, OnError);
            parseMethods6.Add(NumberFormatDesignator.ChineseTraditionalSeason, OnError);
            parseMethods6.Add(NumberFormatDesignator.ChineseTraditionalSeason2, parseMethods6[NumberFormatDesignator.ChineseSimplifiedSeason]);
            parseMethods6.Add(NumberFormatDesignator.AmPmChinese, OnError);
            parseMethods6.Add(NumberFormatDesignator.Asterisk, OnAsterisk);
            parseMethods6.Add(NumberFormatDesignator.At, OnAt6);
            parseMethods6.Add(NumberFormatDesignator.Backslash, OnBackslash);
            parseMethods6.Add(NumberFormatDesignator.Bracket, OnBracket3);
            parseMethods6.Add(NumberFormatDesignator.DateSeparator, OnError);
            parseMethods6.Add(NumberFormatDesignator.Day, OnError);
            parseMethods6.Add(NumberFormatDesignator.ChineseSimplifiedDay, OnError);
            parseMethods6.Add(NumberFormatDesignator.DayOfWeek, OnDayOfWeekOrDefault3);
            parseMethods6.Add(NumberFormatDesignator.Default, OnDefault);
            parseMethods6.Add(NumberFormatDesignator.DecimalSeparator, OnError);
            parseMethods6.Add(NumberFormatDesignator.DigitEmpty, OnError);
            parseMethods6.Add(NumberFormatDesignator.DigitSpace, OnError);
            parseMethods6.Add(NumberFormatDesignator.DigitZero, OnError);
            parseMethods6.Add(NumberFormatDesignator.EndOfPart, OnEndOfPart6);
            parseMethods6.Add(NumberFormatDesignator.Exponent, OnError);
            parseMethods6.Add(NumberFormatDesignator.FractionOrDateSeparator, OnError);
            parseMethods6.Add(NumberFormatDesignator.GroupSeparator, OnDefault);
            parseMethods6.Add(NumberFormatDesignator.Hour, OnError);
            parseMethods6.Add(NumberFormatDesignator.ChineseTraditionalHour, parseMethods6[NumberFormatDesignator.Hour]);
            parseMethods6.Add(NumberFormatDesignator.InvariantYear, OnError);
            parseMethods6.Add(NumberFormatDesignator.JapaneseEra, OnError);
            parseMethods6.Add(NumberFormatDesignator.ChineseSimplifiedMonth, OnError);
            parseMethods6.Add(NumberFormatDesignator.Minute, OnError);
            parseMethods6.Add(NumberFormatDesignator.Month, OnError);
            parseMethods6.Add(NumberFormatDesignator.Percent, OnError);
            parseMethods6.Add(NumberFormatDesignator.Quote, OnQuote);
            parseMethods6.Add(NumberFormatDesignator.Second, OnError);
            parseMethods6.Add(NumberFormatDesignator.ThaiYear, OnError);
            parseMethods6.Add(NumberFormatDesignator.TimeSeparator, OnDefault);
            parseMethods6.Add(NumberFormatDesignator.Underline, OnUnderline);
            parseMethods6.Add(NumberFormatDesignator.Year, OnError);

            // General table: date, decimal, fraction, group and time separators are literal here,
            // while placeholders, percent and date/time letters are errors.
            this.parseMethods7 = new Dictionary<NumberFormatDesignator, NumberFormatDesignatorParseMethod>();
            parseMethods7.Add(NumberFormatDesignator.BuddhistEra, OnError);
            parseMethods7.Add(NumberFormatDesignator.ChineseSimplifiedSeason, OnError);
            parseMethods7.Add(NumberFormatDesignator.ChineseTraditionalSeason, OnError);
            parseMethods7.Add(NumberFormatDesignator.ChineseTraditionalSeason2, parseMethods7[NumberFormatDesignator.ChineseSimplifiedSeason]);
            parseMethods7.Add(NumberFormatDesignator.AmPmChinese, OnError);
            parseMethods7.Add(NumberFormatDesignator.Asterisk, OnAsterisk);
            parseMethods7.Add(NumberFormatDesignator.At, OnError);
            parseMethods7.Add(NumberFormatDesignator.Backslash, OnBackslash);
            parseMethods7.Add(NumberFormatDesignator.Bracket, OnBracket3);
            parseMethods7.Add(NumberFormatDesignator.DateSeparator, OnDefault);
            parseMethods7.Add(NumberFormatDesignator.Day, OnError);
            parseMethods7.Add(NumberFormatDesignator.ChineseSimplifiedDay, OnError);
            parseMethods7.Add(NumberFormatDesignator.DayOfWeek, OnDayOfWeekOrDefault3);
            parseMethods7.Add(NumberFormatDesignator.Default, OnDefault);
            parseMethods7.Add(NumberFormatDesignator.DecimalSeparator, OnDefault);
            parseMethods7.Add(NumberFormatDesignator.DigitEmpty, OnError);
            parseMethods7.Add(NumberFormatDesignator.DigitSpace, OnError);
            parseMethods7.Add(NumberFormatDesignator.DigitZero, OnError);
            parseMethods7.Add(NumberFormatDesignator.EndOfPart, OnEndOfPart7);
            parseMethods7.Add(NumberFormatDesignator.Exponent, OnError);
            parseMethods7.Add(NumberFormatDesignator.FractionOrDateSeparator, OnDefault);
            parseMethods7.Add(NumberFormatDesignator.GroupSeparator, OnDefault);
            parseMethods7.Add(NumberFormatDesignator.Hour, OnError);
            parseMethods7.Add(NumberFormatDesignator.ChineseTraditionalHour, parseMethods7[NumberFormatDesignator.Hour]);
            parseMethods7.Add(NumberFormatDesignator.InvariantYear, OnError);
            parseMethods7.Add(NumberFormatDesignator.JapaneseEra, OnError);
            parseMethods7.Add(NumberFormatDesignator.ChineseSimplifiedMonth, OnError);
            parseMethods7.Add(NumberFormatDesignator.Minute, OnError);
            parseMethods7.Add(NumberFormatDesignator.Month, OnError);
            parseMethods7.Add(NumberFormatDesignator.Percent, OnError);
            parseMethods7.Add(NumberFormatDesignator.Quote, OnQuote);
            parseMethods7.Add(NumberFormatDesignator.Second, OnError);
            parseMethods7.Add(NumberFormatDesignator.ThaiYear, OnError);
            parseMethods7.Add(NumberFormatDesignator.TimeSeparator, OnDefault);
            parseMethods7.Add(NumberFormatDesignator.Underline, OnUnderline);
            parseMethods7.Add(NumberFormatDesignator.Year, OnError);
        }

        /// <summary>
        /// Null or empty input maps to NumberFormat.Generic; any other string goes through
        /// ParseCore, and a rejected string yields null.
        /// </summary>
        public NumberFormat Parse(string formatString, WorkbookDataContext context) {
            if (string.IsNullOrEmpty(formatString))
                return NumberFormat.Generic;

            var parserContext = new NumberFormatParserContext(context);
            parserContext.formatString = formatString;

            INumberFormat inf = ParseCore(parserContext);
            // The ?. test gives null for a result that is not a ComplexNumberFormat, and null != 0
            // is true, so only a ComplexNumberFormat with zero sections is dropped along with a
            // failed parse; every other result is wrapped in a NumberFormat.
            return inf != null && (inf as ComplexNumberFormat)?.Count != 0 ? new NumberFormat(inf) : null;
        }

        INumberFormat ParseCore(NumberFormatParserContext parserContext) {
            // The extra ';' makes every section, the last included, end at a ';'; TryParseLastPart
            // and OnEndOfPart6 rely on this ';' being the final character.
            parserContext.formatString += ";";
            parserContext.isNegativePart = false;
            parserContext.formats = new List<SimpleNumberFormat>();
            parserContext.elements = new List<INumberFormatElement>();

            // A sub-parser started from here advances currentIndex itself and returns with it on
            // the section's ';', so this increment steps past that ';' into the next section.
            for (parserContext.currentIndex = 0; parserContext.currentIndex < parserContext.formatString.Length; parserContext.currentIndex++) {
                parserContext.currentSymbol = parserContext.formatString[parserContext.currentIndex];
                // Characters missing from the localization's Designators map are plain text with
                // the Default designator.
                if (!parserContext.Localization.Designators.TryGetValue(parserContext.currentSymbol, out parserContext.designator))
                    parserContext.designator = NumberFormatDesignator.Default;
                
                // A designator with the Condition bit is only taken as the general designator when
                // the whole general designator text starts here (CheckIsGeneral, ignoring case);
                // otherwise the bit is removed and the character acts as its base designator.
                if ((parserContext.designator & NumberFormatDesignator.Condition) > 0 && CheckIsGeneral(parserContext)) {
                    OnGeneral(parserContext);
                } else {
                    parserContext.designator &= ~NumberFormatDesignator.Condition;
                    // A designator without its own key is folded by ParseSeparator to one
                    // separator or Default, and every value ParseSeparator can return has an entry
                    // in parseMethods, which the indexer below needs.
                    if (!parseMethods.TryGetValue(parserContext.designator, out parserContext.designatorParser)) {
                        parserContext.designator = ParseSeparator(parserContext.designator);
                        parserContext.designatorParser = parseMethods[parserContext.designator];
                    }
                    parserContext.designatorParser(parserContext);
                }
                

                // Any handler or sub-parser may have set errorState; the whole string is then
                // rejected.
                if(parserContext.errorState)
                    return null;
                // part is only set when a section was finished at its ';'; for other characters
                // the section is still open.
                if (parserContext.part == null)
                    continue;

                // The finished section is stored, part is cleared for the null test above, and the
                // next section gets a new elements list.
                parserContext.formats.Add(parserContext.part);
                parserContext.part = null;
                parserContext.elements = new List<INumberFormatElement>();

                // After the third section, any fourth is parsed by TryParseLastPart instead of
                // this loop, and a failure there rejects the string.
                if (parserContext.formats.Count == 3)
                    if (!TryParseLastPart(parserContext))
                        return null;
            }

            // Any bracketed comparison makes the result a ConditionalNumberFormat; otherwise the
            // sections may be replaced by shared predefined formats.
            if (parserContext.firstCondition == null && parserContext.secondCondition == null)
                return GetNonConditionalNumberFormat(parserContext);
            return GetConditionalNumberFormat(parserContext);
        }
        /// <summary>
        /// Parses the fourth section, first as text and, if that fails, again from the same start
        /// as a general section; it stores the result in formats itself and returns false to reject
        /// the string. On entry currentIndex is on the third section's ';'.
        /// </summary>
        bool TryParseLastPart(NumberFormatParserContext parserContext) {
            // Stepping past that ';' reaches Length exactly when the third section ended at the
            // appended ';', so there is no fourth section.
            int index = ++parserContext.currentIndex;
            if (index == parserContext.formatString.Length)
                return true;

            ParseText(parserContext);

            // A failed text parse is undone: the flag and partial elements are cleared and
            // scanning restarts at the section start, so ParseGeneral sees the raw characters.
            if (parserContext.errorState) {
                parserContext.errorState = false;
                parserContext.elements.Clear();
                parserContext.currentIndex = index;
                ParseGeneral(parserContext);

                if (parserContext.errorState)
                    return false;
            }

            // The fourth section must end on the appended ';'; ending earlier means a fifth
            // section follows, as in 0;0;0;@;x, and the string is rejected.
            if (parserContext.currentIndex < parserContext.formatString.Length - 1)
                return false;

            // A general section with no elements is not added, leaving three sections.
            if (parserContext.part.Type != NumberFormatType.General || parserContext.part.Count != 0)
                parserContext.formats.Add(parserContext.part);
            return true;
        }

        /// <summary>
        /// Builds the result when no condition was seen. A single date/time section may be swapped
        /// for the first shared predefined date/time format whose AreSame accepts it, in the order
        /// written; a single general section with no elements becomes GenericNumberFormat.Instance;
        /// any other single section is returned as parsed.
        /// </summary>
        INumberFormat GetNonConditionalNumberFormat(NumberFormatParserContext parserContext) {
            if (parserContext.formats.Count == 1) {
                SimpleNumberFormat snf = parserContext.formats[0];
                if (snf.Type == NumberFormatType.DateTime) {
                    // When the context suppresses these checks, the parsed section is returned
                    // even if it matches a predefined format.
                    if (!parserContext.SuppressAreSameChecks) {
                        if (DayMonthYearNumberFormat.Instance.AreSame(snf, parserContext.Context))
                            return DayMonthYearNumberFormat.Instance;
                        if (DayMonthNumberFormat.Instance.AreSame(snf, parserContext.Context))
                            return DayMonthNumberFormat.Instance;
                        if (MonthYearNumberFormat.Instance.AreSame(snf, parserContext.Context))
                            return MonthYearNumberFormat.Instance;
                        if (ShortDateNumberFormat.Instance.AreSame(snf, parserContext.Context))
                            return ShortDateNumberFormat.Instance;
                        if (ShortTimeAmPmNumberFormat.Instance.AreSame(snf, parserContext.Context))
                            return ShortTimeAmPmNumberFormat.Instance;
                        if (LongTimeAmPmNumberFormat.Instance.AreSame(snf, parserContext.Context))
                            return LongTimeAmPmNumberFormat.Instance;
                        if (ShortTimeNumberFormat.Instance.AreSame(snf, parserContext.Context))
                            return ShortTimeNumberFormat.Instance;
                        if (LongTimeNumberFormat.Instance.AreSame(snf, parserContext.Context))
                            return LongTimeNumberFormat.Instance;
                        if (FullDateTimeNumberFormat.Instance.AreSame(snf, parserContext.Context))
                            return FullDateTimeNumberFormat.Instance;
                    }
                }
                else if (snf.Type == NumberFormatType.General && snf.Count == 0)
                    return GenericNumberFormat.Instance;

                return snf;
            }

            // Two or four sections may match a shared culture-dependent numeric format; with no
            // match, or with the checks suppressed, all sections go into a ComplexNumberFormat.
            if (!parserContext.SuppressAreSameChecks) {
                INumberFormat inf = ConvertFormatToVolatile(parserContext.formats, parserContext.Context);
                if (inf != null)
                    return inf;
            }

            var allFormats = new ComplexNumberFormat();
            allFormats.AddRange(parserContext.formats);
            return allFormats;
        }

        /// <summary>
        /// Tests a two-section list, then a four-section list, against fixed sets of shared
        /// culture-dependent numeric formats and returns the first whose AreSame accepts the list
        /// under the given context; any other count, or no match, gives null.
        /// </summary>
        public static INumberFormat ConvertFormatToVolatile(List<SimpleNumberFormat> formats, WorkbookDataContext context) {
            if (formats.Count == 2) {
                if (CultureDependentNumericNumberFormat5.Instance.AreSame(formats, context))
                    return CultureDependentNumericNumberFormat5.Instance;
                if (CultureDependentNumericNumberFormat6.Instance.AreSame(formats, context))
                    return CultureDependentNumericNumberFormat6.Instance;
                if (CultureDependentNumericNumberFormat7.Instance.AreSame(formats, context))
                    return CultureDependentNumericNumberFormat7.Instance;
                if (CultureDependentNumericNumberFormat8.Instance.AreSame(formats, context))
                    return CultureDependentNumericNumberFormat8.Instance;
                if (CultureDependentNumericNumberFormat37.Instance.AreSame(formats, context))
                    return CultureDependentNumericNumberFormat37.Instance;
                if (CultureDependentNumericNumberFormat38.Instance.AreSame(formats, context))
                    return CultureDependentNumericNumberFormat38.Instance;
                if (CultureDependentNumericNumberFormat39.Instance.AreSame(formats, context))
                    return CultureDependentNumericNumberFormat39.Instance;
                if (CultureDependentNumericNumberFormat40.Instance.AreSame(formats, context))
                    return CultureDependentNumericNumberFormat40.Instance;
            }
            else if (formats.Count == 4) {
                if (CultureDependentNumericNumberFormat41.Instance.AreSame(formats, context))
                    return CultureDependentNumericNumberFormat41.Instance;
                if (CultureDependentNumericNumberFormat42.Instance.AreSame(formats, context))
                    return CultureDependentNumericNumberFormat42.Instance;
                if (CultureDependentNumericNumberFormat43.Instance.AreSame(formats, context))
                    return CultureDependentNumericNumberFormat43.Instance;
                if (CultureDependentNumericNumberFormat44.Instance.AreSame(formats, context))
                    return CultureDependentNumericNumberFormat44.Instance;
            }
            return null;
        }

        /// <summary>
        /// Builds the result when at least one bracketed comparison was seen, passing both
        /// conditions and all sections to a ConditionalNumberFormat.
        /// </summary>
        INumberFormat GetConditionalNumberFormat(NumberFormatParserContext parserContext) {
            var cnf = new ConditionalNumberFormat(parserContext.firstCondition, parserContext.secondCondition);
            cnf.AddRange(parserContext.formats);

            int lastIndex = cnf.Count - 1;
            // A text section may not be the last section when it carries its own condition: for
            // [>0]@ the only section, index 0, has firstCondition and is text, so the string is
            // rejected.
            if (((lastIndex == 1 && parserContext.secondCondition != null) || (lastIndex == 0 && parserContext.firstCondition != null)) 
                && cnf[lastIndex].Type == NumberFormatType.Text)
                return null;

            // A conditional format with a single non-general section, such as [>100]0, gets an
            // empty GeneralNumberFormat appended as a second section.
            if (cnf.Count == 1 && cnf[0].Type != NumberFormatType.General)
                cnf.Add(new GeneralNumberFormat(EmptyArray<INumberFormatElement>.Instance, null, 0));
            return cnf;
        }

        /// <summary>
        /// Ends a section that met no date/time, numeric, text or general token, such as literals
        /// and brackets only: unless the locale picks a system date or time format, it becomes a
        /// NumericNumberFormatSimple with no digits and decimal separator index -1, marked negative
        /// when it is the second section.
        /// </summary>
        void OnEndOfPart(NumberFormatParserContext parserContext) {
            parserContext.part = TryCreateLocaleBasedFormat(parserContext);
            if (parserContext.part == null)
                parserContext.part = new NumericNumberFormatSimple(parserContext.elements, parserContext.locale,
                    0, 0, 0, 0, -1, false, parserContext.formats.Count == 1);

            ClearLocalsOnEndOfPart(parserContext);
        }
        /// <summary>
        /// A locale whose LanguageId equals 0xF800 or 0xF400, the values TryParseLocaleCore returns
        /// for x-sysdate and x-systime, turns the section into the system long date or long time
        /// format over the same elements; any other locale gives null and the caller builds the
        /// ordinary section.
        /// </summary>
        SimpleNumberFormat TryCreateLocaleBasedFormat(NumberFormatParserContext parserContext) {
            if (parserContext.locale != null) {
                if (parserContext.locale.LanguageId == 0xF800)
                    return new DateTimeSystemLongDateNumberFormat(parserContext.elements, parserContext.locale);
                if (parserContext.locale.LanguageId == 0xF400)
                    return new DateTimeSystemLongTimeNumberFormat(parserContext.elements, parserContext.locale);
            }
            return null;
        }

        /// <summary>
        /// Consumes the next character and stores it as literal text, so a character with a special
        /// meaning, as in \0, is printed instead of interpreted.
        /// </summary>
        void OnBackslash(NumberFormatParserContext parserContext) {
            parserContext.currentSymbol = parserContext.formatString[++parserContext.currentIndex];
            OnDefault(parserContext);
        }
        /// <summary>
        /// Collects everything up to the next double quote into one quoted-text element and leaves
        /// currentIndex on the closing quote, which the caller's loop steps past.
        /// </summary>
        void OnQuote(NumberFormatParserContext parserContext) {
            var int64Value = new StringBuilder();
            parserContext.currentIndex++;
            for (; parserContext.currentIndex < parserContext.formatString.Length; parserContext.currentIndex++) {
                parserContext.currentSymbol = parserContext.formatString[parserContext.currentIndex];
                if (parserContext.currentSymbol == '"')
                    break;
                int64Value.Append(parserContext.currentSymbol);
            }

            parserContext.elements.Add(new NumberFormatQuotedText(int64Value.ToString()));
        }
        /// <summary>
        /// Consumes the next character as the argument of an underline element, as in _).
        /// </summary>
        void OnUnderline(NumberFormatParserContext parserContext) {
            parserContext.elements.Add(new NumberFormatUnderline(parserContext.formatString[++parserContext.currentIndex]));
        }
        /// <summary>
        /// Consumes the next character as the fill character of an asterisk element, as in *-.
        /// </summary>
        void OnAsterisk(NumberFormatParserContext parserContext) {
            parserContext.elements.Add(new NumberFormatAsterisk(parserContext.formatString[++parserContext.currentIndex]));
        }

        /// <summary>
        /// At top level a bracket is tried as color, locale, number characters or condition;
        /// anything else hands the section to ParseDateTime at the '[', whose bracket handler also
        /// accepts an elapsed unit such as [h].
        /// </summary>
        void OnBracket(NumberFormatParserContext parserContext) {
            if (!OnBracketCore(false, parserContext))
                OnDateTimeSymbol(parserContext);
        }
        /// <summary>
        /// An at sign fixes the section as text; ParseText starts on the at sign and returns the
        /// finished section.
        /// </summary>
        void OnAt(NumberFormatParserContext parserContext) {
            parserContext.part = ParseText(parserContext);
        }
        /// <summary>
        /// A placeholder, decimal separator or percent fixes the section as numeric; ParseNumeric
        /// starts on that character.
        /// </summary>
        void OnNumericSymbol(NumberFormatParserContext parserContext) {
            parserContext.part = ParseNumeric(parserContext);
        }
        /// <summary>
        /// A date/time letter or an unresolved bracket fixes the section as date/time;
        /// ParseDateTime starts on that character.
        /// </summary>
        void OnDateTimeSymbol(NumberFormatParserContext parserContext) {
            parserContext.part = ParseDateTime(parserContext);
        }
        /// <summary>
        /// Adds the current character as one literal element; used for plain characters and for
        /// designators that have no role in the current state.
        /// </summary>
        void OnDefault(NumberFormatParserContext parserContext) {
            parserContext.elements.Add(new NumberFormatBackslashedText(parserContext.currentSymbol));
        }
        /// <summary>
        /// Every parsing loop checks the flag after each handler and returns null.
        /// </summary>
        void OnError(NumberFormatParserContext parserContext) {
            parserContext.errorState = true;
        }
        /// <summary>
        /// ParseGeneral starts on the general designator, so its own first step records the
        /// designator's position.
        /// </summary>
        void OnGeneral(NumberFormatParserContext parserContext) {
            parserContext.part = ParseGeneral(parserContext);
        }
        /// <summary>
        /// The day-of-week element is added first, then the index moves past the run so
        /// ParseDateTime goes on with the next character instead of reading the run again.
        /// </summary>
        void OnDayOfWeekOrDefault(NumberFormatParserContext parserContext) {
            if (OnDayOfWeekCore(parserContext)) {
                parserContext.currentIndex++;
                OnDateTimeSymbol(parserContext);
            }
            else
                OnDefault(parserContext);
        }

        /// <summary>
        /// Folds a designator that carries separator flags to one top-level key, testing date, then
        /// time, decimal, group and fraction flags; a character that is both a date and a decimal
        /// separator is thus a date separator here.
        /// </summary>
        NumberFormatDesignator ParseSeparator(NumberFormatDesignator designator) {
            if ((designator & NumberFormatDesignator.DateSeparators) > 0)
                return NumberFormatDesignator.DateSeparator;
            if ((designator & NumberFormatDesignator.TimeSeparators) > 0)
                return NumberFormatDesignator.TimeSeparator;
            if ((designator & NumberFormatDesignator.DecimalSeparators) > 0)
                return NumberFormatDesignator.DecimalSeparator;
            if ((designator & NumberFormatDesignator.GroupSeparators) > 0)
                return NumberFormatDesignator.GroupSeparator;
            if ((designator & NumberFormatDesignator.FractionSeparators) > 0)
                return NumberFormatDesignator.FractionOrDateSeparator;
            return NumberFormatDesignator.Default;
        }
        /// <summary>
        /// Parses a date/time section from its starting character to its ';' with parseMethods2,
        /// collecting elements that OnEndOfPart2 turns into a DateTimeNumberFormat. elapsed and
        /// hasMilliseconds are cleared so each date/time section starts fresh.
        /// </summary>
        SimpleNumberFormat ParseDateTime(NumberFormatParserContext parserContext) {
            parserContext.elapsed = parserContext.hasMilliseconds = false;
            parserContext.elementLength = -1;
            for (; parserContext.currentIndex < parserContext.formatString.Length; parserContext.currentIndex++) {
                parserContext.currentSymbol = parserContext.formatString[parserContext.currentIndex];
                if (!parserContext.Localization.Designators.TryGetValue(parserContext.currentSymbol, out parserContext.designator))
                    parserContext.designator = NumberFormatDesignator.Default;

                // The general designator is not allowed inside a date/time section.
                if ((parserContext.designator & NumberFormatDesignator.Condition) > 0 && CheckIsGeneral(parserContext)) {
                    OnError(parserContext);
                }
                else {
                    parserContext.designator &= ~NumberFormatDesignator.Condition;
                    // Designators without their own key go to ParseSeparator2, which calls the
                    // fitting handler itself instead of returning a key.
                    if (!parseMethods2.TryGetValue(parserContext.designator, out parserContext.designatorParser))
                        ParseSeparator2(parserContext.designator, parserContext);
                    else
                        parserContext.designatorParser(parserContext);
                }
                
                if(parserContext.errorState)
                    return null;
                // Returns with currentIndex still on the ';'; the caller's loop steps past it.
                if (parserContext.currentSymbol == ';')
                    return parserContext.part;
            }

            // If the string runs out before an end-of-section handler set part, the section is an
            // error.
            if (parserContext.part == null)
                parserContext.errorState = true;
            return parserContext.part;
        }
        /// <summary>
        /// Builds the date/time section, or a system date or time format when the locale asks for
        /// one, and clears color and locale.
        /// </summary>
        void OnEndOfPart2(NumberFormatParserContext parserContext) {
            parserContext.part = TryCreateLocaleBasedFormat(parserContext);
            if (parserContext.part == null)
                parserContext.part = new DateTimeNumberFormat(parserContext.elements, parserContext.hasMilliseconds, parserContext.locale);

            ClearLocalsOnEndOfPart(parserContext);
        }
        /// <summary>
        /// In a date/time section a bracket that is not color, locale, number characters, condition
        /// or a first elapsed unit is an error.
        /// </summary>
        void OnBracket2(NumberFormatParserContext parserContext) {
            if (!OnBracketCore(true, parserContext))
                parserContext.errorState = true;
        }
        /// <summary>
        /// One or two year letters give a two-digit year, three or more give four, so yyy and yyyy
        /// both give 4.
        /// </summary>
        void OnYear(NumberFormatParserContext parserContext) {
            parserContext.elementLength = GetDateTimeBlockLength(parserContext);
            parserContext.elements.Add(new NumberFormatYear(parserContext.elementLength > 2 ? 4 : 2));
        }
        /// <summary>
        /// Settles a letter that may mean month or minute: three or more letters always give a
        /// month, keeping 3 to 5 and capping longer runs at 4. For one or two letters the nearest
        /// earlier date element other than AM/PM decides: after seconds or hours it is minutes,
        /// otherwise a month.
        /// </summary>
        void OnMonthOrMinute(NumberFormatParserContext parserContext) {
            parserContext.elementLength = GetDateTimeBlockLength(parserContext);
            if (parserContext.elementLength > 2)
                parserContext.elements.Add(new NumberFormatMonth(parserContext.elementLength > 5 ? 4 : parserContext.elementLength));
            else
            {
                bool secondsOfHours = false;
                for (int i = parserContext.elements.Count - 1; i >= 0; i--) {
                    parserContext.element = parserContext.elements[i];
                    if (parserContext.element is NumberFormatDateBase) {
                        if (parserContext.element is NumberFormatSeconds || parserContext.element is NumberFormatHours)
                            secondsOfHours = true;
                        if (!(parserContext.element is NumberFormatAmPm))
                            break;
                    }
                }

                if (secondsOfHours)
                    parserContext.elements.Add(new NumberFormatMinutes(parserContext.elementLength, false));
                else
                    parserContext.elements.Add(new NumberFormatMonth(parserContext.elementLength));
            }
        }
        /// <summary>
        /// Month length is the run length, with runs longer than five capped at 4; a month read
        /// here can still become minutes in OnSecond.
        /// </summary>
        void OnMonth(NumberFormatParserContext parserContext) {
            parserContext.elementLength = GetDateTimeBlockLength(parserContext);
            parserContext.elements.Add(new NumberFormatMonth(parserContext.elementLength > 5 ? 4 : parserContext.elementLength));
        }
        /// <summary>
        /// One letter gives a one-digit minute and two or more give two; the false second argument
        /// is what TryParseElapsed sets to true for bracketed units.
        /// </summary>
        void OnMinute(NumberFormatParserContext parserContext) {
            parserContext.elementLength = GetDateTimeBlockLength(parserContext);
            parserContext.elements.Add(new NumberFormatMinutes(parserContext.elementLength > 1 ? 2 : 1, false));
        }
        /// <summary>
        /// Day length is the run length capped at 4, so ddddd gives 4.
        /// </summary>
        void OnDay(NumberFormatParserContext parserContext) {
            parserContext.elementLength = GetDateTimeBlockLength(parserContext);
            parserContext.elements.Add(new NumberFormatDay(parserContext.elementLength > 4 ? 4 : parserContext.elementLength));
        }
        /// <summary>
        /// Scans back from the newest element: am_pm becomes true if an AM/PM element is met before
        /// the scan stops at the first date element that is not a time element or is an hour. This
        /// covers a marker written before the hour; TrySetIs12HourTime covers one written after it.
        /// </summary>
        void OnHour(NumberFormatParserContext parserContext) {
            bool am_pm = false;
            for(int i = parserContext.elements.Count - 1; i >= 0; i--) {
                parserContext.element = parserContext.elements[i];
                if (parserContext.element is NumberFormatDateBase) {
                    if (parserContext.element is NumberFormatAmPm)
                        am_pm = true;
                    if (!(parserContext.element is NumberFormatTimeBase) || parserContext.element is NumberFormatHours)
                        break;
                }
            }

            // One letter gives a one-digit hour and two or more give two.
            parserContext.elementLength = GetDateTimeBlockLength(parserContext);
            parserContext.elements.Add(new NumberFormatHours(parserContext.elementLength > 1 ? 2 : 1, false, am_pm));
        }
        /// <summary>
        /// Seconds confirm that a preceding month letter meant minutes: the nearest earlier date
        /// element other than AM/PM is replaced by minutes of the same length when it is a month,
        /// so in mm:ss the mm read as a month becomes minutes if the scan reaches it.
        /// </summary>
        void OnSecond(NumberFormatParserContext parserContext) {
            for(int i = parserContext.elements.Count - 1; i >= 0; i--) {
                var ndb = parserContext.elements[i] as NumberFormatDateBase;
                if (ndb != null) {
                    if (ndb is NumberFormatMonth)
                        parserContext.elements[i] = new NumberFormatMinutes(ndb.Count, false);
                    if (!(ndb is NumberFormatAmPm))
                        break;
                }
            }

            // One letter gives a one-digit second and two or more give two.
            parserContext.elementLength = GetDateTimeBlockLength(parserContext);
            parserContext.elements.Add(new NumberFormatSeconds(parserContext.elementLength > 1 ? 2 : 1, false));
        }
        /// <summary>
        /// Tried as an AM/PM marker first, then as a day-of-week run or a literal.
        /// </summary>
        void OnAmPmOrDayOfWeek(NumberFormatParserContext parserContext) {
            if (!OnAmPmCore(parserContext))
                OnDayOfWeekOrDefault2(parserContext);
        }
        /// <summary>
        /// Matches am/pm or a/p at the current index ignoring case. Returns false when neither
        /// matches so the caller can fall back, and true both after adding the marker and after
        /// raising an error because an elapsed unit was already seen.
        /// </summary>
        bool OnAmPmCore(NumberFormatParserContext parserContext) {
            if (parserContext.currentIndex + 5 <= parserContext.formatString.Length && parserContext.formatString.Substring(parserContext.currentIndex, 5).CompareInvariantCultureIgnoreCase("am/pm") == 0) {
                if (parserContext.elapsed) {
                    parserContext.errorState = true;
                    return true;
                }

                // The loop adds one more, so +4 leaves the scan just past the five characters.
                parserContext.currentIndex += 4;
                parserContext.elements.Add(new NumberFormatAmPm());
            }
            else if (parserContext.currentIndex + 3 <= parserContext.formatString.Length) {
                string str = parserContext.formatString.Substring(parserContext.currentIndex, 3);
                if (str.CompareInvariantCultureIgnoreCase("a/p") == 0) {
                    if (parserContext.elapsed) {
                        parserContext.errorState = true;
                        return true;
                    }

                    // +2 plus the loop's increment skips the three characters of a/p.
                    parserContext.currentIndex += 2;
                    // The case of the a and p letters is kept, so A/p records an upper-case a and
                    // a lower-case p.
                    parserContext.elements.Add(new NumberFormatAmPm(char.IsLower(str[0]), char.IsLower(str[2])));
                }
                else return false;
            }
            else return false;

            // The marker was just added, so the hour before it is looked up and switched to
            // 12-hour time.
            TrySetIs12HourTime(parserContext);
            return true;
        }
        /// <summary>
        /// Same as the am/pm branch of OnAmPmCore for the five-character marker in the literal;
        /// anything else at this character is literal text.
        /// </summary>
        void OnAmPmChinese(NumberFormatParserContext parserContext) {
            if (parserContext.currentIndex + 5 <= parserContext.formatString.Length && (parserContext.formatString.Substring(parserContext.currentIndex, 5).CompareInvariantCultureIgnoreCase("上午/下午") == 0))
            {
                if (parserContext.elapsed) {
                    parserContext.errorState = true;
                }
                else {
                    parserContext.currentIndex += 4;
                    parserContext.elements.Add(new NumberFormatAmPmChinese());
                    TrySetIs12HourTime(parserContext);
                }
            }
            else
                OnDefault(parserContext);
        }
        /// <summary>
        /// Finds the hour a just-added AM/PM marker belongs to: the scan runs back from the element
        /// before the marker, skips non-date elements and time elements that are not hours, sets
        /// Is12HourTime on the first hour, and stops at the first date element that is not a time
        /// element.
        /// </summary>
        void TrySetIs12HourTime(NumberFormatParserContext parserContext) {
            for (int i = parserContext.elements.Count - 2; i >= 0; i--) {
                parserContext.element = parserContext.elements[i];
                if (parserContext.element is NumberFormatTimeBase) {
                    var hours = parserContext.element as NumberFormatHours;
                    if (hours != null) {
                        hours.Is12HourTime = true;
                        return;
                    }
                }
                else if (parserContext.element is NumberFormatDateBase)
                    return;
            }
        }
        void OnDefaultDateSeparator(NumberFormatParserContext parserContext) {
            parserContext.elements.Add(NumberFormatDefaultDateSeparator.Instance);
        }
        void OnDateSeparator(NumberFormatParserContext parserContext) {
            parserContext.elements.Add(NumberFormatDateSeparator.Instance);
        }
        void OnTimeSeparator(NumberFormatParserContext parserContext) {
            parserContext.elements.Add(NumberFormatTimeSeparator.Instance);
        }
        /// <summary>
        /// A separator that is both a date and a time separator is a time separator right after a
        /// time element and a date separator otherwise, including at the start of the section.
        /// </summary>
        void OnDateOrTimeSeparator(NumberFormatParserContext parserContext) {
            if (parserContext.elements.Count > 0 && parserContext.elements[parserContext.elements.Count - 1] is NumberFormatTimeBase)
                OnTimeSeparator(parserContext);
            else
                OnDateSeparator(parserContext);
        }
        /// <summary>
        /// Falls back to literal text when no zero follows the decimal separator.
        /// </summary>
        void OnMilisecond(NumberFormatParserContext parserContext) {
            if (!OnMilisecondCore(parserContext))
                OnDefault(parserContext);
        }
        /// <summary>
        /// elementLength first holds the separator's index and then the count of zeros after it:
        /// for .000 with the separator at 8, the scan stops at 12, steps back to 11, and 11 - 8 =
        /// 3. No zeros gives false with the index back on the separator.
        /// </summary>
        bool OnMilisecondCore(NumberFormatParserContext parserContext) {
            parserContext.elementLength = parserContext.currentIndex;
            parserContext.currentIndex++;
            while(parserContext.formatString.Length > parserContext.currentIndex)
                if (parserContext.formatString[parserContext.currentIndex] == '0')
                    parserContext.currentIndex++;
                else break;
            parserContext.currentIndex--;
            parserContext.elementLength = parserContext.currentIndex - parserContext.elementLength;
            if (parserContext.elementLength == 0)
                return false;

            // More than three zeros is an error, reported as true so no fallback runs.
            if (parserContext.elementLength > 3) {
                parserContext.errorState = true;
                return true;
            }

            parserContext.hasMilliseconds = true;
            parserContext.elements.Add(new NumberFormatMilliseconds(parserContext.elementLength));
            return true;
        }
        /// <summary>
        /// One letter gives a one-digit invariant year and two or more give two.
        /// </summary>
        void OnInvariantYear(NumberFormatParserContext parserContext) {
            parserContext.elementLength = GetDateTimeBlockLength(parserContext);
            parserContext.elements.Add(new NumberFormatInvariantYear(parserContext.elementLength > 1 ? 2 : 1));
        }
        /// <summary>
        /// A Thai-year run directly followed by 1 or 2 becomes a NumberFormatNotImplementedLocale
        /// with that digit; this form needs a single letter and only elements whose Designator is
        /// Bracket before it, otherwise errorState is set. Without the digit a Thai year of 2
        /// digits, or 4 for runs longer than two, is added.
        /// </summary>
        void OnThaiYear(NumberFormatParserContext parserContext) {
            parserContext.elementLength = GetDateTimeBlockLength(parserContext);
            if (++parserContext.currentIndex < parserContext.formatString.Length) {
                char character = parserContext.formatString[parserContext.currentIndex];
                if (character == '1' || character == '2') {
                    if (parserContext.elementLength > 1)
                        parserContext.errorState = true;
                    else
                    {
                        for (int i = 0; i < parserContext.elements.Count; i++)
                            if (parserContext.elements[i].Designator != NumberFormatDesignator.Bracket)
                            {
                                parserContext.errorState = true;
                                break;
                            }
                    }
                    parserContext.elements.Add(new NumberFormatNotImplementedLocale(character - '0'));
                    return;
                }
            }
            // Undoes the look-ahead so the next character is read normally.
            parserContext.currentIndex--;

            parserContext.elements.Add(new NumberFormatThaiYear(parserContext.elementLength > 2 ? 4 : 2));
        }
        /// <summary>
        /// Tried as an AM/PM marker first, otherwise read as a month run.
        /// </summary>
        void OnAmPmOrMonth(NumberFormatParserContext parserContext) {
            if (!OnAmPmCore(parserContext))
                OnMonth(parserContext);
        }
        /// <summary>
        /// Tried as an AM/PM marker first, otherwise read as a year run.
        /// </summary>
        void OnAmPmOrYear(NumberFormatParserContext parserContext) {
            if (!OnAmPmCore(parserContext))
                OnYear(parserContext);
        }
        /// <summary>
        /// Era length is the run length capped at 3.
        /// </summary>
        void OnJapaneseEra(NumberFormatParserContext parserContext) {
            parserContext.elementLength = GetDateTimeBlockLength(parserContext);
            parserContext.elements.Add(new NumberFormatJapaneseEra(parserContext.elementLength > 2 ? 3 : parserContext.elementLength));
        }
        /// <summary>
        /// Measures the run of the current letter: three letters give a day-of-week element of
        /// length 3 and four or more give 4. A shorter run restores the index and sets
        /// elementLength to 1, so the caller can treat just this character another way.
        /// </summary>
        bool OnDayOfWeekCore(NumberFormatParserContext parserContext) {
            int tempIndex = parserContext.currentIndex;
            parserContext.elementLength = GetDateTimeBlockLength(parserContext);
            if (parserContext.elementLength < 3) {
                parserContext.currentIndex = tempIndex;
                parserContext.elementLength = 1;
                return false;
            }

            parserContext.elements.Add(new NumberFormatDayOfWeek(parserContext.elementLength > 3 ? 4 : 3));
            return true;
        }
        /// <summary>
        /// Inside a date/time section a short run of the day-of-week letter is literal text.
        /// </summary>
        void OnDayOfWeekOrDefault2(NumberFormatParserContext parserContext) {
            if (!OnDayOfWeekCore(parserContext))
                OnDefault(parserContext);
        }
        /// <summary>
        /// Resolves separator designators in a date/time section by calling handlers directly. A
        /// decimal flag first tries milliseconds; only when no zero follows do the date, fraction,
        /// time and group checks run, and a designator matching none of them is an error.
        /// </summary>
        void ParseSeparator2(NumberFormatDesignator designator, NumberFormatParserContext parserContext) {
            if ((designator & NumberFormatDesignator.DecimalSeparators) > 0)
                if (OnMilisecondCore(parserContext))
                    return;

            // timeChectFirst records whether the time flag is set: together with the date flag it
            // defers to OnDateOrTimeSeparator, and alone it gives a time separator only after the
            // date and fraction checks have failed.
            bool timeChectFirst = (designator & NumberFormatDesignator.TimeSeparators) > 0;
            if ((designator & NumberFormatDesignator.DateSeparators) > 0) {
                if (timeChectFirst)
                    OnDateOrTimeSeparator(parserContext);
                else
                    OnDateSeparator(parserContext);
            }
            else if ((designator & NumberFormatDesignator.FractionSeparators) > 0)
                OnDefaultDateSeparator(parserContext);
            else if (timeChectFirst)
                OnTimeSeparator(parserContext);
            else if ((designator & NumberFormatDesignator.GroupSeparators) > 0)
                OnDefault(parserContext);
            else OnError(parserContext);
        }

        /// <summary>
        /// Parses a numeric section with parseMethods3 from its first character. Placeholders are
        /// counted into integer, decimal and current-run totals, group separators into grouping or
        /// scaling, and an exponent or fraction separator hands the rest of the section to
        /// ParseNumericExponent or ParseNumericFraction, whose result becomes this section.
        /// </summary>
        SimpleNumberFormat ParseNumeric(NumberFormatParserContext parserContext) {
            // The counters are reset because the context fields still hold values from earlier
            // sections.
            parserContext.grouping = parserContext.isDecimal = false;
            parserContext.displayFactor = parserContext.percentCount = 0;
            parserContext.integerCount = parserContext.decimalCount = parserContext.dividentCount = 0;
            parserContext.decimalSeparatorIndex = -1;
            parserContext.preFractionIndex = -1;
            for (; parserContext.currentIndex < parserContext.formatString.Length; parserContext.currentIndex++) {
                parserContext.currentSymbol = parserContext.formatString[parserContext.currentIndex];
                if (!parserContext.Localization.Designators.TryGetValue(parserContext.currentSymbol, out parserContext.designator))
                    parserContext.designator = NumberFormatDesignator.Default;

                if ((parserContext.designator & NumberFormatDesignator.Condition) > 0 && CheckIsGeneral(parserContext)) {
                    OnError(parserContext);
                }
                else {
                    parserContext.designator &= ~NumberFormatDesignator.Condition;
                    if(!parseMethods3.TryGetValue(parserContext.designator, out parserContext.designatorParser)) {
                        parserContext.designator = ParseSeparator3(parserContext.designator);
                        parserContext.designatorParser = parseMethods3[parserContext.designator];
                    }
                    parserContext.designatorParser(parserContext);
                }
                
                if(parserContext.errorState)
                    return null;
                if (parserContext.currentSymbol == ';')
                    return parserContext.part;
            }

            if (parserContext.part == null)
                parserContext.errorState = true;
            return parserContext.part;
        }
        void OnBracket3(NumberFormatParserContext parserContext) {
            if (!OnBracketCore(false, parserContext))
                parserContext.errorState = true;
        }
        /// <summary>
        /// Every decimal separator is added as an element and makes later placeholders decimals,
        /// but only the first one's element index is kept.
        /// </summary>
        void OnDecimalSeparator(NumberFormatParserContext parserContext) {
            parserContext.isDecimal = true;
            if (parserContext.decimalSeparatorIndex < 0)
                parserContext.decimalSeparatorIndex = parserContext.elements.Count;
            parserContext.elements.Add(NumberFormatDecimalSeparator.Instance);
        }
        /// <summary>
        /// Runs before each integer or decimal placeholder is added and keeps the digit counts and
        /// grouping state in step with the elements list.
        /// </summary>
        void BeforeDigit(NumberFormatParserContext parserContext) {
            if(parserContext.elements.Count > 0)
                if (parserContext.elements[parserContext.elements.Count - 1].IsDigit) {
                    // Exactly one group separator between two placeholders, as in #,##0, turns
                    // grouping on; two or more, as in 0,,0, do not, and the count is cleared below
                    // either way.
                    if (parserContext.displayFactor == 1)
                        parserContext.grouping = true;
                }
                else {
                    // A non-digit element before this placeholder closes the previous run: its
                    // digits move to integerCount and preFractionIndex records that element, so in
                    // # ?/? the space marks where the fraction part starts.
                    parserContext.preFractionIndex = parserContext.elements.Count - 1;
                    parserContext.integerCount += parserContext.dividentCount;
                    parserContext.dividentCount = 0;
                }
            parserContext.displayFactor = 0;
            if (parserContext.isDecimal) parserContext.decimalCount++;
            else parserContext.dividentCount++;
        }
        void OnDigitSpace(NumberFormatParserContext parserContext) {
            BeforeDigit(parserContext);
            parserContext.elements.Add(NumberFormatDigitSpace.Instance);
        }
        void OnDigitEmpty(NumberFormatParserContext parserContext) {
            BeforeDigit(parserContext);
            parserContext.elements.Add(NumberFormatDigitEmpty.Instance);
        }
        void OnDigitZero(NumberFormatParserContext parserContext) {
            BeforeDigit(parserContext);
            parserContext.elements.Add(NumberFormatDigitZero.Instance);
        }

        /// <summary>
        /// Closes a plain numeric section: the last digit run joins integerCount, grouping may pad
        /// the integer placeholders, and trailing group separators stay in displayFactor, so 0,,
        /// ends with displayFactor 2.
        /// </summary>
        void OnEndOfPart3(NumberFormatParserContext parserContext) {
            parserContext.integerCount += parserContext.dividentCount;
            PrepareGrouping(parserContext);
            // Without a second condition, the section built while formats.Count is 1, the second
            // one, is the negative section; with a second condition only TryParseExpr's result
            // counts. The flag is reset after the section is built.
            if (parserContext.secondCondition == null) parserContext.isNegativePart |= parserContext.formats.Count == 1;
            parserContext.part = TryCreateLocaleBasedFormat(parserContext);
            if (parserContext.part == null)
                parserContext.part = new NumericNumberFormatSimple(parserContext.elements, parserContext.locale,
                    parserContext.percentCount, parserContext.integerCount, parserContext.decimalCount,
                    parserContext.displayFactor, parserContext.decimalSeparatorIndex, parserContext.grouping, parserContext.isNegativePart);

            parserContext.isNegativePart = false;
            ClearLocalsOnEndOfPart(parserContext);
        }

        /// <summary>
        /// Everything before E is complete, so the integer count and the grouping padding are
        /// settled before the exponent is parsed.
        /// </summary>
        void OnExponent(NumberFormatParserContext parserContext) {
            parserContext.integerCount += parserContext.dividentCount;
            PrepareGrouping(parserContext);
            parserContext.part = ParseNumericExponent(parserContext);
        }

        /// <summary>
        /// After a digit placeholder a group separator adds no element and only raises
        /// displayFactor, which BeforeDigit turns into grouping if a placeholder follows; elsewhere
        /// it is literal. #,##0,, thus has grouping on and displayFactor 2.
        /// </summary>
        void OnGroupSeparator(NumberFormatParserContext parserContext) {
            if (parserContext.elements.Count > 0 && parserContext.elements[parserContext.elements.Count - 1].IsDigit)
                parserContext.displayFactor++;
            else
                OnDefault(parserContext);
        }

        /// <summary>
        /// Each percent sign is counted and also kept as an element at its position.
        /// </summary>
        void OnPercent(NumberFormatParserContext parserContext) {
            parserContext.percentCount++;
            parserContext.elements.Add(NumberFormatPercent.Instance);
        }

        /// <summary>
        /// A fraction separator needs a numerator run (dividentCount &gt; 0) and no decimal
        /// separator before it. An integer part before the numerator gets the grouping padding;
        /// grouping without an integer part, as in #,#/#, is an error.
        /// </summary>
        void OnFractionSeparator(NumberFormatParserContext parserContext) {
            if (!parserContext.isDecimal && parserContext.dividentCount > 0) {
                if (parserContext.integerCount > 0)
                    PrepareGrouping(parserContext);
                else if (parserContext.grouping) {
                    parserContext.errorState = true;
                    return;
                }
                parserContext.part = ParseNumericFraction(parserContext);
            }
            else
                parserContext.errorState = true;
        }

        /// <summary>
        /// A day-of-week run outside a date/time section is removed again and rejected; a shorter
        /// run leaves this character as literal text.
        /// </summary>
        void OnDayOfWeekOrDefault3(NumberFormatParserContext parserContext) {
            if (OnDayOfWeekCore(parserContext)) {
                parserContext.elements.RemoveAt(parserContext.elements.Count - 1);
                OnError(parserContext);
            }
            else
                OnDefault(parserContext);
        }

        /// <summary>
        /// Folds separator flags for numeric, exponent and fraction states, testing decimal, then
        /// group, fraction, date and time flags, so a character that is both a decimal and a date
        /// separator is a decimal separator here.
        /// </summary>
        NumberFormatDesignator ParseSeparator3(NumberFormatDesignator designator) {
            if ((designator & NumberFormatDesignator.DecimalSeparators) > 0)
                return NumberFormatDesignator.DecimalSeparator;
            if ((designator & NumberFormatDesignator.GroupSeparators) > 0)
                return NumberFormatDesignator.GroupSeparator;
            if ((designator & NumberFormatDesignator.FractionSeparators) > 0)
                return NumberFormatDesignator.FractionOrDateSeparator;
            if ((designator & NumberFormatDesignator.DateSeparators) > 0)
                return NumberFormatDesignator.DateSeparator;
            if ((designator & NumberFormatDesignator.TimeSeparators) > 0)
                return NumberFormatDesignator.TimeSeparator;
            return NumberFormatDesignator.Default;
        }

        /// <summary>
        /// With grouping on, pads the integer part to at least four placeholders by inserting
        /// digit-empty elements before the first placeholder and shifting the decimal separator
        /// index to match. For #,0, integerCount 2 gets two insertions and becomes 4.
        /// </summary>
        void PrepareGrouping(NumberFormatParserContext parserContext) {
            var oldIntCount = parserContext.integerCount;
            if (parserContext.grouping && parserContext.integerCount < 4) {
                int index = 0;
                for (; index < parserContext.elements.Count; index++) {
                    INumberFormatElement element = parserContext.elements[index];
                    if (element.IsDigit) break;
                }
                for (; parserContext.integerCount < 4; parserContext.integerCount++)
                    parserContext.elements.Insert(index, NumberFormatDigitEmpty.Instance);
                if (parserContext.decimalSeparatorIndex >= 0)
                    parserContext.decimalSeparatorIndex += parserContext.integerCount - oldIntCount;
            }
        }
        /// <summary>
        /// Reads the exponent sign and then the exponent placeholders with parseMethods4, returning
        /// the section built by OnEndOfPart4. For 0.00E+00 the elements before E are 0 . 0 0, so
        /// expIndex is 4, explicitSign is true and expCount ends at 2.
        /// </summary>
        SimpleNumberFormat ParseNumericExponent(NumberFormatParserContext parserContext) {
            parserContext.currentIndex++;
            // A sign and at least one more character must remain; when E is the last character
            // before the appended ';', null is returned.
            if (parserContext.currentIndex + 1 >= parserContext.formatString.Length)
                return null;
            parserContext.currentSymbol = parserContext.formatString[parserContext.currentIndex];
            // '+' sets explicitSign and '-' clears it; any other character after E returns null.
            if (parserContext.currentSymbol == '+')
                parserContext.explicitSign = true;
            else {
                parserContext.explicitSign = false;
                if (parserContext.currentSymbol != '-')
                    return null;
            }

            // The E and its sign add no element, so expIndex is where the exponent placeholders
            // start.
            parserContext.expIndex = parserContext.elements.Count;
            parserContext.expCount = 0;

            parserContext.currentIndex++;
            for (; parserContext.currentIndex < parserContext.formatString.Length; parserContext.currentIndex++) {
                parserContext.currentSymbol = parserContext.formatString[parserContext.currentIndex];
                if (!parserContext.Localization.Designators.TryGetValue(parserContext.currentSymbol, out parserContext.designator))
                    parserContext.designator = NumberFormatDesignator.Default;

                if ((parserContext.designator & NumberFormatDesignator.Condition) > 0 && CheckIsGeneral(parserContext)) {
                    OnError(parserContext);
                }
                else {
                    parserContext.designator &= ~NumberFormatDesignator.Condition;
                    if (!parseMethods4.TryGetValue(parserContext.designator, out parserContext.designatorParser)) {
                        parserContext.designator = ParseSeparator3(parserContext.designator);
                        parserContext.designatorParser = parseMethods4[parserContext.designator];
                    }

                    parserContext.designatorParser(parserContext);
                }

                if (parserContext.errorState)
                    return null;
                if (parserContext.currentSymbol == ';')
                    return parserContext.part;
            }

            if (parserContext.part == null)
                parserContext.errorState = true;
            return parserContext.part;
        }

        /// <summary>
        /// In the exponent every placeholder only raises expCount and is added as an element;
        /// BeforeDigit is not used here.
        /// </summary>
        void OnDigitEmpty4(NumberFormatParserContext parserContext) {
            parserContext.expCount++;
            parserContext.elements.Add(NumberFormatDigitEmpty.Instance);
        }
        void OnDigitZero4(NumberFormatParserContext parserContext) {
            parserContext.expCount++;
            parserContext.elements.Add(NumberFormatDigitZero.Instance);
        }
        void OnDigitSpace4(NumberFormatParserContext parserContext) {
            parserContext.expCount++;
            parserContext.elements.Add(NumberFormatDigitSpace.Instance);
        }

        /// <summary>
        /// Builds a NumericNumberFormatExponent from the counts gathered before and after E,
        /// applying the same negative-section rule as OnEndOfPart3.
        /// </summary>
        void OnEndOfPart4(NumberFormatParserContext parserContext) {
            if (parserContext.secondCondition == null)
                parserContext.isNegativePart |= parserContext.formats.Count == 1;

            parserContext.part = TryCreateLocaleBasedFormat(parserContext);
            if (parserContext.part == null)
                parserContext.part = new NumericNumberFormatExponent(parserContext.elements, parserContext.locale,
                    parserContext.integerCount, parserContext.decimalCount, parserContext.decimalSeparatorIndex,
                    parserContext.expIndex, parserContext.expCount, parserContext.explicitSign, parserContext.grouping, parserContext.isNegativePart);
            ClearLocalsOnEndOfPart(parserContext);
        }

        /// <summary>
        /// Parses the denominator after a fraction separator with parseMethods5. Digits that are
        /// not designators build an explicit number, while placeholders count into divisorCount;
        /// OnEndOfPart5 then picks the section kind.
        /// </summary>
        SimpleNumberFormat ParseNumericFraction(NumberFormatParserContext parserContext) {
            parserContext.displayFactor = -1;
            parserContext.divisorCount = parserContext.divisor = 0;
            // divisorPow is the place value of the next explicit digit, starting at ten thousands,
            // so at most five explicit digits fit.
            parserContext.divisorPow = 10000;

            parserContext.fractionSeparatorIndex = parserContext.elements.Count;
            parserContext.currentIndex++;
            while (parserContext.currentIndex < parserContext.formatString.Length) {
                parserContext.currentSymbol = parserContext.formatString[parserContext.currentIndex];
                if (!parserContext.Localization.Designators.TryGetValue(parserContext.currentSymbol, out parserContext.designator)) {
                    // Each unmapped digit is added at the current place value, which then drops
                    // tenfold; a sixth such digit stops the parse. displayFactor marks the element
                    // count after the latest denominator character.
                    if (char.IsNumber(parserContext.currentSymbol)) {
                        if (parserContext.divisorPow <= 0)
                            return null;
                        parserContext.divisor += (parserContext.currentSymbol - '0') * parserContext.divisorPow;
                        parserContext.divisorPow /= 10;
                        parserContext.displayFactor = parserContext.elements.Count;
                        parserContext.currentIndex++;
                        continue;
                    }
                    parserContext.designator = NumberFormatDesignator.Default;
                }

                if ((parserContext.designator & NumberFormatDesignator.Condition) > 0 && CheckIsGeneral(parserContext)) {
                    OnError(parserContext);
                }
                else {
                    parserContext.designator &= ~NumberFormatDesignator.Condition;
                    if (!parseMethods5.TryGetValue(parserContext.designator, out parserContext.designatorParser)) {
                        parserContext.designator = ParseSeparator3(parserContext.designator);
                        parserContext.designatorParser = parseMethods5[parserContext.designator];
                    }

                    parserContext.designatorParser(parserContext);
                }

                if (parserContext.errorState)
                    return null;
                if (parserContext.currentSymbol == ';')
                    return parserContext.part;

                parserContext.currentIndex++;
            }

            if (parserContext.part == null)
                parserContext.errorState = true;
            return parserContext.part;
        }

        /// <summary>
        /// An explicit denominator gives NumericNumberFormatFractionExcplicit, placeholders alone
        /// give NumericNumberFormatFraction, and a fraction with neither is an error.
        /// </summary>
        void OnEndOfPart5(NumberFormatParserContext parserContext) {
            if (parserContext.secondCondition == null) parserContext.isNegativePart |= parserContext.formats.Count == 1;
            // Removes the unused places: for /16 the digits built 16000 with divisorPow left at
            // 100, and 16000 / (100 * 10) = 16. Five digits such as 12345 leave divisorPow at 0
            // and need no division.
            if (parserContext.divisor > 0) {
                if (parserContext.divisorPow > 0)
                    parserContext.divisor /= (parserContext.divisorPow * 10);
                parserContext.part = TryCreateLocaleBasedFormat(parserContext);
                if (parserContext.part == null)
                    parserContext.part = new NumericNumberFormatFractionExcplicit(parserContext.elements, parserContext.locale,
                        parserContext.percentCount, parserContext.integerCount, parserContext.preFractionIndex,
                        parserContext.fractionSeparatorIndex, parserContext.displayFactor, parserContext.dividentCount,
                        parserContext.divisor, parserContext.grouping, parserContext.isNegativePart);
                ClearLocalsOnEndOfPart(parserContext);
            }
            else if (parserContext.divisorCount == 0)
                parserContext.errorState = true;
            else {
                parserContext.part = TryCreateLocaleBasedFormat(parserContext);
                if (parserContext.part == null)
                    parserContext.part = new NumericNumberFormatFraction(parserContext.elements, parserContext.locale,
                        parserContext.percentCount, parserContext.integerCount, parserContext.preFractionIndex,
                        parserContext.fractionSeparatorIndex, parserContext.displayFactor, parserContext.dividentCount,
                        parserContext.divisorCount, parserContext.grouping, parserContext.isNegativePart);

                ClearLocalsOnEndOfPart(parserContext);
            }
        }

        /// <summary>
        /// Placeholders in the denominator count into divisorCount, and displayFactor moves to just
        /// after them.
        /// </summary>
        void OnDigitSpace5(NumberFormatParserContext parserContext) {
            parserContext.divisorCount++;
            parserContext.elements.Add(NumberFormatDigitSpace.Instance);
            parserContext.displayFactor = parserContext.elements.Count;
        }
        /// <summary>
        /// Once an explicit digit was read, a zero is part of that number: it adds nothing to the
        /// sum but lowers the place value, so ?/10 holds 10000 with divisorPow 100 and ends as 10.
        /// </summary>
        void OnDigitZero5(NumberFormatParserContext parserContext) {
            if (parserContext.divisor > 0)
                parserContext.divisorPow /= 10;
            else {
                parserContext.divisorCount++;
                parserContext.elements.Add(NumberFormatDigitZero.Instance);
            }
            parserContext.displayFactor = parserContext.elements.Count;
        }
        void OnDigitEmpty5(NumberFormatParserContext parserContext) {
            parserContext.divisorCount++;
            parserContext.elements.Add(NumberFormatDigitEmpty.Instance);
            parserContext.displayFactor = parserContext.elements.Count;
        }

        /// <summary>
        /// Parses a text section with parseMethods6 from its first character, or from the fourth
        /// section's start when called by TryParseLastPart.
        /// </summary>
        SimpleNumberFormat ParseText(NumberFormatParserContext parserContext) {
            for (; parserContext.currentIndex < parserContext.formatString.Length; parserContext.currentIndex++) {
                parserContext.currentSymbol = parserContext.formatString[parserContext.currentIndex];
                if (!parserContext.Localization.Designators.TryGetValue(parserContext.currentSymbol, out parserContext.designator)) {
                    // A digit with no designator is not allowed here: part is cleared and the loop
                    // stops, which the check below turns into an error.
                    if (char.IsNumber(parserContext.currentSymbol)) {
                        parserContext.part = null;
                        break;
                    }
                    parserContext.designator = NumberFormatDesignator.Default;
                }

                if ((parserContext.designator & NumberFormatDesignator.Condition) > 0 && CheckIsGeneral(parserContext)) {
                    OnError(parserContext);
                }
                else {
                    parserContext.designator &= ~NumberFormatDesignator.Condition;
                    if (!parseMethods6.TryGetValue(parserContext.designator, out parserContext.designatorParser)) {
                        parserContext.designator = ParseSeparator6(parserContext.designator);
                        parserContext.designatorParser = parseMethods6[parserContext.designator];
                    }

                    parserContext.designatorParser(parserContext);
                }

                if (parserContext.errorState)
                    return null;
                if (parserContext.currentSymbol == ';')
                    return parserContext.part;
            }

            if (parserContext.part == null)
                parserContext.errorState = true;
            return parserContext.part;
        }
        /// <summary>
        /// Marks where the cell's text is inserted.
        /// </summary>
        void OnAt6(NumberFormatParserContext parserContext) {
            parserContext.elements.Add(NumberFormatTextContent.Instance);
        }
        /// <summary>
        /// A text section must be the last one, ending on the appended ';', so @;0 is rejected.
        /// </summary>
        void OnEndOfPart6(NumberFormatParserContext parserContext) {
            if (parserContext.currentIndex < parserContext.formatString.Length - 1)
                parserContext.errorState = true;
            else
                parserContext.part = new TextNumberFormat(parserContext.elements, parserContext.locale);
            ClearLocalsOnEndOfPart(parserContext);
        }
        /// <summary>
        /// Folds separator flags in a text section, testing fraction, then decimal, group, date and
        /// time flags.
        /// </summary>
        NumberFormatDesignator ParseSeparator6(NumberFormatDesignator designator) {
            if ((designator & NumberFormatDesignator.FractionSeparators) > 0)
                return NumberFormatDesignator.FractionOrDateSeparator;
            if ((designator & NumberFormatDesignator.DecimalSeparators) > 0)
                return NumberFormatDesignator.DecimalSeparator;
            if ((designator & NumberFormatDesignator.GroupSeparators) > 0)
                return NumberFormatDesignator.GroupSeparator;
            if ((designator & NumberFormatDesignator.DateSeparators) > 0)
                return NumberFormatDesignator.DateSeparator;
            if ((designator & NumberFormatDesignator.TimeSeparators) > 0)
                return NumberFormatDesignator.TimeSeparator;
            return NumberFormatDesignator.Default;
        }

        /// <summary>
        /// Parses a section built around the general designator with parseMethods7;
        /// fractionSeparatorIndex is reused for the element index where the designator stands, -1
        /// until it is found.
        /// </summary>
        SimpleNumberFormat ParseGeneral(NumberFormatParserContext parserContext) {
            parserContext.fractionSeparatorIndex = -1;
            for (; parserContext.currentIndex < parserContext.formatString.Length; parserContext.currentIndex++) {
                parserContext.currentSymbol = parserContext.formatString[parserContext.currentIndex];
                if (!parserContext.Localization.Designators.TryGetValue(parserContext.currentSymbol, out parserContext.designator))
                    parserContext.designator = NumberFormatDesignator.Default;

                if ((parserContext.designator & NumberFormatDesignator.Condition) > 0 && CheckIsGeneral(parserContext)) {
                    OnGeneralCore(parserContext);
                }
                else {
                    parserContext.designator &= ~NumberFormatDesignator.Condition;
                    // Any designator without a key in this table is literal text.
                    if (!parseMethods7.TryGetValue(parserContext.designator, out parserContext.designatorParser))
                        parserContext.designatorParser = OnDefault;
                    parserContext.designatorParser(parserContext);
                }

                if (parserContext.errorState)
                    return null;
                if (parserContext.currentSymbol == ';')
                    return parserContext.part;
            }

            if (parserContext.part == null)
                parserContext.errorState = true;
            return parserContext.part;
        }
        /// <summary>
        /// A section ending without a general designator raises errorState, even though a section
        /// object is still built.
        /// </summary>
        void OnEndOfPart7(NumberFormatParserContext parserContext) {
            if (parserContext.fractionSeparatorIndex < 0)
                parserContext.errorState = true;

            parserContext.part = TryCreateLocaleBasedFormat(parserContext);
            if (parserContext.part == null)
                parserContext.part = new GeneralNumberFormat(parserContext.elements, parserContext.locale, parserContext.fractionSeparatorIndex);
            ClearLocalsOnEndOfPart(parserContext);
        }
        /// <summary>
        /// Records the general designator's position once, as the element count at that point; a
        /// second one in the section is an error. The index jumps to the designator's last
        /// character so the loop resumes after it.
        /// </summary>
        void OnGeneralCore(NumberFormatParserContext parserContext) {
            if (parserContext.fractionSeparatorIndex >= 0)
                parserContext.errorState = true;
            else {
                parserContext.currentIndex += parserContext.Localization.GeneralDesignator.Length - 1;
                parserContext.fractionSeparatorIndex = parserContext.elements.Count;
            }
        }


        /// <summary>
        /// Only color and locale are cleared here; each sub-parser resets its own counters when it
        /// starts.
        /// </summary>
        void ClearLocalsOnEndOfPart(NumberFormatParserContext parserContext) {
            parserContext.color = null;
            parserContext.locale = null;
        }
        /// <summary>
        /// Returns the text between the '[' at currentIndex and the next ']', such as Red for
        /// [Red]; null when no ']' follows, and an empty string for [].
        /// </summary>
        string TryGetConditionString(NumberFormatParserContext parserContext) {
            int startIndex = parserContext.currentIndex + 1;
            int endIndex = parserContext.formatString.IndexOf(']', startIndex);
            if (endIndex < 0)
                return null;
            int conditionLength = endIndex - startIndex;
            return parserContext.formatString.Substring(startIndex, conditionLength);
        }

        /// <summary>
        /// Tries the bracket text in a fixed order as color, locale, number characters, comparison
        /// and, when parseElapsed is true, elapsed unit. Returns false only when none applies,
        /// leaving the index on '[' for the caller; an empty or unclosed bracket is kept as a
        /// literal '[' and counts as handled.
        /// </summary>
        bool OnBracketCore(bool parseElapsed, NumberFormatParserContext parserContext) {
            string conditionString = TryGetConditionString(parserContext);
            if (string.IsNullOrEmpty(conditionString)) {
                OnDefault(parserContext);
                return true;
            }

            parserContext.element = TryParseColor(conditionString, parserContext);
            if (parserContext.element == null) {
                parserContext.element = TryParseLocale(conditionString, parserContext);
                if (parserContext.element == null) {
                    parserContext.element = TryParseNumberCharacters(conditionString);
                    if (parserContext.element == null) {
                        // A comparison adds no element; it is stored as a condition by
                        // TryParseExpr.
                        if (!TryParseExpr(conditionString, parserContext)) {
                            if (parseElapsed) {
                                parserContext.element = TryParseElapsed(conditionString, parserContext);
                                if (parserContext.element == null)
                                    return false;

                                // Only one elapsed unit is allowed per date/time section.
                                if (parserContext.elapsed)
                                    return false;

                                parserContext.elapsed = true;
                                parserContext.elements.Add(parserContext.element);
                            }
                            else
                                return false;
                        }
                    }
                    else
                        parserContext.elements.Add(parserContext.element);
                }
                else
                    parserContext.elements.Add(parserContext.element);
            }
            else {
                // A color element always goes to the front of the section, so the elements already
                // added shift by one and the stored decimal separator index moves with them.
                parserContext.elements.Insert(0, parserContext.element);
                if (parserContext.decimalSeparatorIndex >= 0)
                    parserContext.decimalSeparatorIndex++;
            }

            // Moves to the ']' so the loop's increment continues after the bracket; for [Red] at
            // index 0 that is 0 + 3 + 1 = 4.
            parserContext.currentIndex += conditionString.Length + 1;
            return true;
        }
        /// <summary>
        /// Accepts a name matching one of AllowedColors or Color1 to Color56, and returns null for
        /// anything else so OnBracketCore can try other meanings.
        /// </summary>
        NumberFormatCondition TryParseColor(string colorString, NumberFormatParserContext parserContext) {
            Color color = Color.FromName(colorString);
            if (!AllowedColors.Contains(color)) {
                // The prefix test is case-sensitive, so color3 is not accepted, and an index
                // outside 1 to 56 gives null.
                if (colorString.StartsWith("Color")) {
                    int index;
                    if (int.TryParse(colorString.Substring(5), out index) && index >= 1 && index <= 56) {
                        return CheckNumberFormatColor(new NumberFormatColorIndex(index), parserContext);
                    }
                }
                return null;
            }
            return CheckNumberFormatColor(new NumberFormatColor(color), parserContext);
        }
        /// <summary>
        /// A second color in one section raises errorState, though the new color still replaces the
        /// first.
        /// </summary>
        NumberFormatCondition CheckNumberFormatColor(NumberFormatCondition colorFormat, NumberFormatParserContext parserContext) {
            if (parserContext.color != null)
                parserContext.errorState = true;
            parserContext.color = colorFormat;
            return parserContext.color;
        }
        /// <summary>
        /// Parses [$currency-locale,code]. With no '-' after the '$', the rest is only a currency
        /// string with no locale id; with a '-', the text before it is the currency and the rest a
        /// locale, optionally followed by a comma and a hex code.
        /// </summary>
        NumberFormatDisplayLocale TryParseLocale(string localeString, NumberFormatParserContext parserContext) {
            if (localeString[0] != '$')
                return null;
            int index = localeString.IndexOf('-', 1);
            if (index <= 0)
                return new NumberFormatDisplayLocale(localeString.Remove(0, 1));

            string currency = localeString.Substring(1, index - 1);
            localeString = localeString.Remove(0, index + 1);
            int currencyHexCode = -1;
            // The hex code after a comma must fit in 16 bits and is moved to the upper 16 bits:
            // for $USD-409,A the comma part gives 0xA0000, the locale part 0x409, and the sum
            // below 0xA0409.
            int currencyLcid = localeString.IndexOf(',');
            if (currencyLcid >= 0) {
                if (!int.TryParse(localeString.Substring(currencyLcid + 1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out currencyHexCode))
                    return null;
                if (currencyHexCode > 0xffff)
                    return null;
                currencyHexCode <<= 16;
                localeString = localeString.Remove(currencyLcid);
            }

            int result = -1;
            if (!string.IsNullOrEmpty(localeString)) {
                result = TryParseLocaleCore(localeString);
                if (result < 0)
                    return null;
            }

            // Combining needs the locale part to fit in 16 bits too; a zero code after the comma
            // leaves result unchanged.
            if (currencyHexCode > 0) {
                if (result > 0xffff)
                    return null;
                result = currencyHexCode + (result > 0 ? result : 0);
            }

            // A second locale in one section raises errorState, though the new locale still
            // replaces the first.
            if (parserContext.locale != null)
                parserContext.errorState = true;
            parserContext.locale = new NumberFormatDisplayLocaleId(currency, result);
            return parserContext.locale;
        }
        /// <summary>
        /// Turns a locale token into a number: the x-sysdate and x-systime keywords give fixed
        /// values, a hex string gives its value, and otherwise the token is tried as a culture name
        /// whose hex code is returned; -1 means not recognized.
        /// </summary>
        int TryParseLocaleCore(string locale) {
            if (locale.StartsWithInvariantCultureIgnoreCase("x")) {
                if (locale.CompareInvariantCultureIgnoreCase("x-sysdate") == 0)
                    return 0xF800;
                if (locale.CompareInvariantCultureIgnoreCase("x-systime") == 0)
                    return 0xF400;
            }

            int hexCode;
            if (int.TryParse(locale, System.Globalization.NumberStyles.HexNumber, CultureInfo.InvariantCulture, out hexCode))
                return hexCode;

            // An exception while creating the culture is caught and turned into -1, so an unknown
            // token rejects the bracket instead of ending the parse with an exception.
            CultureInfo cinf;
            try {
                cinf = CultureInfoExtensions.CreateSpecificCulture(locale);
            }
            catch {
                return -1;
            }
            if (cinf == null)
                return -1;
            return NumberFormatDisplayLocaleId.GetHexCode(cinf);
        }
        /// <summary>
        /// Accepts DBNum1 to DBNum4, with the prefix matched ignoring case; the sixth character's
        /// digit value is passed on, so DBNum5 or DBNum12 is not taken.
        /// </summary>
        NumberFormatNumberCharacters TryParseNumberCharacters(string systemString) {
            if (!systemString.StartsWithInvariantCultureIgnoreCase("DBNum") || systemString.Length != 6)
                return null;
            int systemLang = systemString[5] - '0';
            if (systemLang <= 0 || systemLang > 4)
                return null;
            return new NumberFormatNumberCharacters(systemLang);
        }

        /// <summary>
        /// Accepts bracket text made of one repeated letter whose designator has the TimeElapsed
        /// flag, such as hh in [hh], and returns an elapsed seconds, minutes or hours element with
        /// the run length, testing the second, minute and hour flags in that order. It overwrites
        /// currentSymbol and designator in the context.
        /// </summary>
        NumberFormatTimeBase TryParseElapsed(string elapsedString, NumberFormatParserContext parserContext) {
            parserContext.currentSymbol = elapsedString[0];
            if (!parserContext.Localization.Designators.TryGetValue(parserContext.currentSymbol, out parserContext.designator))
                return null;
            if ((parserContext.designator & NumberFormatDesignator.TimeElapsed) == 0)
                return null;

            // The run must cover the whole bracket text, so mixed letters give null.
            int index = GetDateTimeBlockLength(elapsedString, 0, parserContext);
            if (index != elapsedString.Length)
                return null;

            if ((parserContext.designator & NumberFormatDesignator.Second) > 0)
                return new NumberFormatSeconds(index, true);
            if ((parserContext.designator & NumberFormatDesignator.Minute) > 0)
                return new NumberFormatMinutes(index, true);
            if ((parserContext.designator & NumberFormatDesignator.Hour) > 0)
                return new NumberFormatHours(index, true, false);
            return null;
        }

        /// <summary>
        /// Reads a comparison such as [&gt;=100] into firstCondition or secondCondition and may
        /// mark the current section as the negative one; returns false when the text is not a
        /// comparison or no slot is free.
        /// </summary>
        bool TryParseExpr(string expression, NumberFormatParserContext parserContext) {
            BinaryBooleanParsedThing expr;
            // The first operator whose text starts the expression is taken, so this order decides
            // between operators whose texts share a prefix.
            if (expression.StartsWith(ParsedThingNotEqual.Instance.GetOperatorText(null)))
                expr = ParsedThingNotEqual.Instance;
            else if (expression.StartsWith(ParsedThingLessEqual.Instance.GetOperatorText(null)))
                expr = ParsedThingLessEqual.Instance;
            else if (expression.StartsWith(ParsedThingGreaterEqual.Instance.GetOperatorText(null)))
                expr = ParsedThingGreaterEqual.Instance;
            else if (expression.StartsWith(ParsedThingLess.Instance.GetOperatorText(null)))
                expr = ParsedThingLess.Instance;
            else if (expression.StartsWith(ParsedThingGreater.Instance.GetOperatorText(null)))
                expr = ParsedThingGreater.Instance;
            else if (expression.StartsWith(ParsedThingEqual.Instance.GetOperatorText(null)))
                expr = ParsedThingEqual.Instance;
            else
                return false;

            double value;
            // The number is read with the workbook culture; text that does not parse counts as 0,
            // so [>x] acts like [>0].
            if (!double.TryParse(expression.Substring(expr.GetOperatorText(null).Length), NumberStyles.Float, parserContext.Context.Culture, out value))
                value = 0.0;

            var condition = new NumberFormatExprCondition(expr, value);
            // The comparison binds to the section being built: the first while no section is
            // finished, the second while one is; a repeat for the same section, or one in a later
            // section, is not a condition and OnBracketCore goes on to other meanings.
            if (parserContext.formats.Count == 0) {
                if (parserContext.firstCondition != null)
                    return false;
                parserContext.firstCondition = condition;
            }
            else if (parserContext.formats.Count == 1) {
                if (parserContext.secondCondition != null)
                    return false;
                parserContext.secondCondition = condition;
            }
            else return false;

            // Marks the section negative for [<0], [<-5], [<=-5] or [=-1]; [<=0] and [=0] do not
            // mark it. This assignment replaces any earlier value.
            if (value <= 0.0) {
                parserContext.isNegativePart = expr == ParsedThingLess.Instance;
                if (value < 0.0)
                    parserContext.isNegativePart |= expr == ParsedThingLessEqual.Instance || expr == ParsedThingEqual.Instance;
            }

            return true;
        }

        /// <summary>
        /// Measures the run of the current letter and leaves currentIndex on the run's last
        /// character, so the caller's loop increment steps past it.
        /// </summary>
        int GetDateTimeBlockLength(NumberFormatParserContext parserContext) {
            int tempIndex = GetDateTimeBlockLength(parserContext.formatString, parserContext.currentIndex, parserContext);
            parserContext.currentIndex += tempIndex - 1;
            return tempIndex;
        }
        /// <summary>
        /// Counts the characters from currentIndex that equal the current symbol ignoring case,
        /// such as 3 for YYy, and returns the rest of the string's length when the run reaches the
        /// end.
        /// </summary>
        int GetDateTimeBlockLength(string formatString, int currentIndex, NumberFormatParserContext parserContext) {
            int tempIndex = currentIndex;
            // The lowercased symbol stays in the context after this call.
            parserContext.currentSymbol = char.ToLowerInvariant(parserContext.currentSymbol);
            for (; currentIndex < formatString.Length; currentIndex++) {
                if (char.ToLowerInvariant(formatString[currentIndex]) != parserContext.currentSymbol) {
                    currentIndex--;
                    return currentIndex - tempIndex + 1;
                }
            }
            return formatString.Length - tempIndex;
        }
        /// <summary>
        /// True when the localization's general designator text starts at currentIndex, compared
        /// ordinally ignoring case; false when too few characters remain.
        /// </summary>
        bool CheckIsGeneral(NumberFormatParserContext parserContext) {
            string generalDesignator = parserContext.Localization.GeneralDesignator;
            if (parserContext.formatString.Length < parserContext.currentIndex + generalDesignator.Length)
                return false;
            string str = parserContext.formatString.Substring(parserContext.currentIndex, generalDesignator.Length);
            return String.Compare(generalDesignator, str, StringComparison.OrdinalIgnoreCase) == 0;
        }
    }
}
