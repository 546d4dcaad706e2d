/*
 * Turns a time span mask into a list of format elements and renders values back through them. The
 * mask is first expanded from a one-letter standard pattern, then scanned in runs of equal
 * characters. Day, hour, minute, second and short fraction runs become editable time span
 * elements; month, year and am/pm use the date-time elements; other characters become literals or
 * non-editable parts. Square brackets mark the enclosed time span elements as unstable, and Format
 * joins the output of a range of elements.
 */
using CYMENEX.Data.Mask;
using CYMENEX.Data.Mask.Internal;
using CYMENEX.XtraEditors.Mask;
using CYMENEX.XtraEditors.Repository;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace CYMENEX.XtraEditors {
    public class TimeSpanMaskFormatInfo : DateTimeMaskFormatInfo {
        public TimeSpanMaskFormatInfo(RepositoryItemTimeSpanEdit properties, string mask, DateTimeFormatInfo dateTimeFormatInfo)
            : base(DateTimeMaskValueKind.Clock, mask, dateTimeFormatInfo, properties) {
        }
        /// <summary>
        /// Editable elements take their format from the original mask through GetMaskFormatElement,
        /// not from the run length in the expanded pattern, so a one-letter mask such as "T" falls
        /// back to "d", "HH", "mm" and "ss".
        /// </summary>
        protected override IList<DateTimeMaskFormatElement> ParseFormatStringCore(DateTimeMaskValueKind maskValueKind, string mask, DateTimeFormatInfo dateTimeFormatInfo, object parameter) {
            string expandedFormat;
            string format = expandedFormat = ExpandFormat(mask, dateTimeFormatInfo);
            if(mask == null)
                mask = string.Empty;
            // Set by '[' and cleared by ']', and copied into each time span element created while
            // set; the bracket runs themselves add no element.
            bool isUnstableSegment = false;
            RepositoryItemTimeSpanEdit properties = parameter as RepositoryItemTimeSpanEdit;
            List<DateTimeMaskFormatElement> elements = new List<DateTimeMaskFormatElement>();
            DateTimeMaskFormatGlobalContext context = new DateTimeMaskFormatGlobalContext();
            while(format.Length > 0) {
                // Length of the run of the leading character, at least 1 here because the loop
                // needs a non-empty string; cases that consume a fixed amount override it.
                int tokeLength = GetGroupLength(format);
                DateTimeMaskFormatElement element = null;
                switch(format[0]) {
                    case 'd':  // days
                        element = new TimeSpanMaskFormatElement_d(GetMaskFormatElement(mask, 'd'), dateTimeFormatInfo, properties) { Unstable = isUnstableSegment };
                        break;
                    case 'f':
                    case 'F':  // fraction second
                        // Runs are capped at seven characters; four to seven become one
                        // non-editable element, while up to three become an editable fraction
                        // element.
                        if(tokeLength > 7) tokeLength = 7;
                        if(tokeLength > 3) {
                            element = new DateTimeMaskFormatElementNonEditable(format.Substring(0, tokeLength), dateTimeFormatInfo, DateTimePart.Time);
                        }
                        else {
                            element = new TimeSpanMaskFormatElement_f(GetMaskFormatElement(mask, 'f'), dateTimeFormatInfo, properties) { Unstable = isUnstableSegment };
                        }
                        break;
                    case 'g':
                        element = new DateTimeMaskFormatElementNonEditable(format.Substring(0, tokeLength), dateTimeFormatInfo, DateTimePart.Date);
                        break;
                    case 'H':
                    // Both 'h' and 'H' produce the 24-hour element, and both read the mask's hour
                    // letters as "H".
                    case 'h':  // hours
                        element = new TimeSpanMaskFormatElement_H24(GetMaskFormatElement(mask, 'H'), dateTimeFormatInfo, properties) { Unstable = isUnstableSegment };
                        break;
                    case 'm':  // minutes
                        element = new TimeSpanMaskFormatElement_Min(GetMaskFormatElement(mask, 'm'), dateTimeFormatInfo, properties) { Unstable = isUnstableSegment };
                        break;
                    case 'M':  // month
                        if(tokeLength > 4) tokeLength = 4;
                        element = new DateTimeMaskFormatElement_Month(format.Substring(0, tokeLength), dateTimeFormatInfo, context);
                        context.Value.MonthProcessed = true;
                        break;
                    case 's':  // seconds
                        element = new TimeSpanMaskFormatElement_s(GetMaskFormatElement(mask, 's'), dateTimeFormatInfo, properties) { Unstable = isUnstableSegment };
                        break;
                    case 't':  // am/pm
                        element = new DateTimeMaskFormatElement_AmPm(format.Substring(0, tokeLength), dateTimeFormatInfo);
                        break;
                    case 'y':  // year
                        element = new DateTimeMaskFormatElement_Year(format.Substring(0, tokeLength), dateTimeFormatInfo);
                        context.Value.YearProcessed = true;
                        break;
                    case 'z':
                        element = new DateTimeMaskFormatElementNonEditable(format.Substring(0, tokeLength), dateTimeFormatInfo, DateTimePart.YearMonthDay);
                        break;
                    case ':':
                        tokeLength = 1;
                        element = new DateTimeMaskFormatElementNonEditable(format.Substring(0, 1), dateTimeFormatInfo, DateTimePart.Time);
                        break;
                    case '/':
                        tokeLength = 1;
                        element = new DateTimeMaskFormatElementNonEditable(format.Substring(0, 1), dateTimeFormatInfo, DateTimePart.Date);
                        break;
                    case '"':
                    case '\'':
                        // Escaped backslashes and escaped quotes are replaced by two dashes,
                        // keeping the length, so IndexOf finds the real closing quote at the same
                        // position in format; for "'h'mm" it finds 2 and three characters are
                        // consumed.
                        int endQuote = format.Replace("\\\\", "--").Replace("\\" + format[0], "--").IndexOf(format[0], 1);
                        if(endQuote <= 0)
                            throw new ArgumentException(string.Format("Incorrect mask ({0}): closing quote expected", expandedFormat));
                        string formatTemplate = format.Substring(0, endQuote + 1);
                        // Formatting a zero DateTime with only the quoted text as the pattern
                        // strips the quotes, so "'h'" yields the literal "h".
                        element = new DateTimeMaskFormatElementLiteral(new DateTime(0).ToString(formatTemplate, dateTimeFormatInfo), dateTimeFormatInfo);
                        tokeLength = endQuote + 1;
                        break;
                    case '\\':
                        if(format.Length >= 2) {
                            element = new DateTimeMaskFormatElementLiteral(format.Substring(1, 1), dateTimeFormatInfo);
                            tokeLength = 2;
                        }
                        else {
                            throw new ArgumentException(string.Format("Incorrect mask ({0}): character expected after '\\'", expandedFormat));
                        }
                        break;
                    case '[':
                        isUnstableSegment = true;
                        break;
                    case ']':
                        isUnstableSegment = false;
                        break;
                    default:
                        tokeLength = 1;
                        element = new DateTimeMaskFormatElementLiteral(format.Substring(0, 1), dateTimeFormatInfo);
                        break;
                }
                if(element != null)
                    elements.Add(element);
                format = format.Substring(tokeLength);
            }
            return elements;
        }
        /// <summary>
        /// With no mask "G" is used; under the invariant culture "T" becomes "[d.]HH:mm:ss", adding
        /// an unstable day element and its dot before the time. A two-character mask starting with
        /// '%' loses the '%', and anything else passes through unchanged.
        /// </summary>
        static string ExpandFormat(string format, DateTimeFormatInfo info) {
            if(format == null || format.Length == 0)
                format = "G";
            if(format.Length == 1)
                switch(format[0]) {
                    case 'd': return info.ShortDatePattern;
                    case 'D': return info.LongDatePattern;
                    case 't': return info.ShortTimePattern;
                    case 'T': return "[d.]" + info.LongTimePattern;
                    case 'f': return info.LongDatePattern + " " + info.ShortTimePattern;
                    case 'F': return info.FullDateTimePattern;
                    case 'g': return info.ShortDatePattern + " " + info.ShortTimePattern;
                    case 'G': return info.ShortDatePattern + " " + info.LongTimePattern;
                    case 'M':
                    case 'm': return info.MonthDayPattern;
                    case 'R':
                    case 'r': return info.RFC1123Pattern;
                    case 's': return info.SortableDateTimePattern;
                    case 'u': return info.UniversalSortableDateTimePattern;
                    case 'Y':
                    case 'y': return info.YearMonthPattern;
                }
            if(format.Length == 2 && format[0] == '%')
                format = format.Substring(1);
            return format;
        }
        /// <summary>
        /// For "HH:mm" this returns 2; for a string of one repeated character it returns the full
        /// length.
        /// </summary>
        static int GetGroupLength(string mask) {
            for(int i = 1; i < mask.Length; i++) {
                if(mask[i] != mask[0])
                    return i;
            }
            return mask.Length;
        }
        /// <summary>
        /// Matching is case-insensitive but the result repeats the requested letter, so for 'H' the
        /// mask "hh:mm" gives "HH", and for 'm' the mask "MM:mm" gives "mmmm" because month letters
        /// also match.
        /// </summary>
        protected virtual string GetMaskFormatElement(string mask, char format) {
            string ret = string.Empty;
            for(int i = 0; i < mask.Length; i++) {
                if(char.ToLower(mask[i]) == char.ToLower(format)) {
                    ret += format;
                }
            }
            if(string.IsNullOrEmpty(ret)) {
                return GetDefaultFormat(format);
            }
            else {
                return ret;
            }
        }
        /// <summary>
        /// Fallback format per letter when the mask has none of it; any other letter gives an empty
        /// format.
        /// </summary>
        string GetDefaultFormat(char format) {
            if(format == 'd') {
                return "d";
            }
            else if(format == 'H') {
                return "HH";
            }
            else if(format == 'm') {
                return "mm";
            }
            else if(format == 's') {
                return "ss";
            }
            else if(format == 'f') {
                return "ff";
            }
            else {
                return string.Empty;
            }
        }
        public string Format(DateTimeMaskValueEnvelope formatted) {
            return Format(formatted, 0, Count - 1);
        }
        /// <summary>
        /// Elements are taken inclusively from start to end, so an end below start returns an empty
        /// string. From index 0, non-editable elements are skipped until some element has produced
        /// text, so if a leading day element renders empty, a non-editable literal after it is
        /// skipped too; a nonzero start keeps every element.
        /// </summary>
        public string Format(DateTimeMaskValueEnvelope formatted, int startFormatIndex, int endFormatIndex) {
            string result = string.Empty;
            for(int i = startFormatIndex; i <= endFormatIndex; i++) {
                if((startFormatIndex != 0) || this[i].Editable || !string.IsNullOrEmpty(result))
                    result += this[i].Format(formatted);
            }
            return result;
        }
    }

}
