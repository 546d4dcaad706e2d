/*
 * Builds and extends fill sequences from source cell values, one cell at a time.
 * CreateNewOrContinue either continues the sequence passed in, when its kind matches the cell, or
 * starts a new one, and then adds the cell's value. Numbers become date-time or numeric sequences
 * depending on the cell's number format. Texts become day or month name sequences or, when they
 * start or end with a whole number, text sequences keyed by the remaining root. A trailing number
 * written with leading zeros gets TextSequenceWithZeros, so generated numbers keep at least that
 * width. Formula cells, values that are neither numeric nor text, and unmatched texts yield null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Model.CopyOperation {
    #region TextSequenceWithZeros
    /// <summary>
    /// Text sequence that pads generated numbers with zeros to at least digitsCount digits; with
    /// root "Item ", number index 5 and digitsCount 3, the value 8 becomes "Item 008".
    /// </summary>
    public class TextSequenceWithZeros : TextSequence {
        readonly int digitsCount;

        public TextSequenceWithZeros(bool reverse, string root, int numberIndex, int digitsCount) : base(reverse, root, numberIndex) { 
            this.digitsCount = digitsCount; 
        }

        protected override VariantValue ConvertNextValue(double value) {
            // Wraps the absolute value into 1..4294967295 (uint.MaxValue), so 4294967296 becomes 1
            // and 5 stays 5; 0 stays 0 because the C# remainder of -1 keeps its sign.
            value = (Math.Abs(value) - 1) % 4294967295d + 1;
            string s = value.ToString();
            // Padding only widens: a value with more digits than digitsCount, such as 1000 with 3,
            // is inserted unchanged.
            if (digitsCount > s.Length)
                s = s.PadLeft(digitsCount, '0');
            return (VariantValue)Root.Insert(NumberIndex, s);
        }
    }
    #endregion

    #region SequenceFactory
    public static class SequenceFactory {
        /// <summary>
        /// Passing the returned sequence back in with the next cell makes same-kind values
        /// accumulate; a change of kind replaces it with a fresh sequence, dropping the earlier
        /// values.
        /// </summary>
        public static ISequence CreateNewOrContinue(ISequence sequence, ICell sourceCell, bool reverse, WorkbookDataContext context) {
            if (sourceCell == null || sourceCell.HasFormula)
                return null;
            VariantValue value = sourceCell.Value;
            if (value.IsNumeric) {
                // Only numbers in a date-time format that are also valid serials for the
                // workbook's date system start date sequences; an error serial in a date format
                // falls back to a numeric sequence.
                if (WorkbookDataContext.IsErrorDateTimeSerial(value.NumericValue, context.DateSystem) == false && sourceCell.FormatInfo.NumberFormatInfo.IsDateTime) {
                    if (sequence == null || sequence.Type != SequenceType.DateTime)
                        sequence = new DateTimeSequence(reverse, context);
                }
                else {
                    if (sequence == null || sequence.Type != SequenceType.Numeric)
                        sequence = new NumericSequence(reverse);
                }
                sequence.AddValue(value);
            }
            else if (value.IsText) {
                string text = value.ToText(context).InlineTextValue;
                ISequence nameSequence = GetNameSequence(sequence as NameSequence, text, reverse, context.Culture);
                if (nameSequence != null) {
                    sequence = nameSequence;
                    sequence.AddValue(text);
                }
                else
                    sequence = GetTextSequenceAndAddValue(sequence as TextSequence, text, reverse);
            }
            else
                sequence = null;
            return sequence;
        }
        /// <summary>
        /// Checks full day names, abbreviated day names, full month names, then abbreviated month
        /// names of the culture, in that order, with case-insensitive invariant matching. An
        /// existing sequence is kept only if it has the same name type. The caller adds the value,
        /// and null means no list matched.
        /// </summary>
        static NameSequence GetNameSequence(NameSequence sequence, string value, bool reverse, CultureInfo culture) {
            DateTimeFormatInfo info = culture.DateTimeFormat;
            string[] names = info.DayNames;
            if (names.Contains(value)) {
                if (sequence != null && sequence.NameType != NameSequenceType.Day)
                    sequence = null;
                return sequence ?? new NameSequence(reverse, names, NameSequenceType.Day);
            }
            names = info.AbbreviatedDayNames;
            if (names.Contains(value)) {
                if (sequence != null && sequence.NameType != NameSequenceType.AbbreviatedDay)
                    sequence = null;
                return sequence ?? new NameSequence(reverse, names, NameSequenceType.AbbreviatedDay);
            }
            names = info.MonthNames;
            Array.Resize(ref names, 12); // exclude empty 13th elements
            if (names.Contains(value)) {
                if (sequence != null && sequence.NameType != NameSequenceType.Month)
                    sequence = null;
                return sequence ?? new NameSequence(reverse, names, NameSequenceType.Month);
            }
            names = info.AbbreviatedMonthNames;
            Array.Resize(ref names, 12); // exclude empty 13th elements
            if (names.Contains(value)) {
                if (sequence != null && sequence.NameType != NameSequenceType.AbbreviatedMonth)
                    sequence = null;
                return sequence ?? new NameSequence(reverse, names, NameSequenceType.AbbreviatedMonth);
            }
            return null;
        }
        /// <summary>
        /// The leading number is tried first, so "3 of 10" uses 3 with root " of 10". A root that
        /// differs only in case continues the existing sequence, which keeps its own root.
        /// </summary>
        static TextSequence GetTextSequenceAndAddValue(TextSequence sequence, string value, bool reverse) {
            if (string.IsNullOrEmpty(value))
                return null;
            TextSequenceParsingResult parseResult = TryParseLeadingNumber(value);
            if (parseResult == null)
                parseResult = TryParseTrailingNumber(value);
            if (parseResult == null)
                return null;
            if (sequence == null || StringExtensions.CompareInvariantCultureIgnoreCase(sequence.Root, parseResult.Root) != 0)
                sequence = CreateTextSequence(reverse, parseResult.Root, parseResult.NumberIndex, parseResult.DigitsCount);
            sequence.AddValue((VariantValue)(double)parseResult.NumericValue);
            return sequence;
        }
        static TextSequence CreateTextSequence(bool reverse, string root, int numberIndex, int digitsCount) {
            if (digitsCount > 0) 
                return new TextSequenceWithZeros(reverse, root, numberIndex, digitsCount);
            else 
                return new TextSequence(reverse, root, numberIndex);
        }
        /// <summary>
        /// Accepts optional leading whitespace, a digit run, then at least one whitespace
        /// character; "12 apples" yields digits 0..1, while "12" or "12abc" fail here and go to the
        /// trailing parse.
        /// </summary>
        static TextSequenceParsingResult TryParseLeadingNumber(string text) {
            int length = text.Length;
            int i = -1;
            while (++i < length && char.IsWhiteSpace(text[i])) { /*Ignored*/ }
            if (i == length || IsDigit(text[i]) == false)
                return null;
            int firstIndex = i;
            while (++i < length && IsDigit(text[i])) { /*Ignored*/ }
            if (i == length || char.IsWhiteSpace(text[i]) == false)
                return null;
            // --i steps back from the whitespace to the last digit; needExpand is false, so
            // leading numbers never get zero padding.
            return GetTextParsingResult(text, firstIndex, --i, false);
        }
        /// <summary>
        /// Skips trailing whitespace and takes the digit run ending at the last non-space
        /// character; "Item 007" gives firstIndex 5 and lastIndex 7. Trailing whitespace stays part
        /// of the root.
        /// </summary>
        static TextSequenceParsingResult TryParseTrailingNumber(string text) {
            int length = text.Length;
            while (--length >= 0 && char.IsWhiteSpace(text[length])) { /*Ignored*/ }
            if (length == -1 || IsDigit(text[length]) == false)
                return null;
            int lastIndex = length;
            while (--length >= 0 && IsDigit(text[length])) { /*Ignored*/ }
            return GetTextParsingResult(text, ++length, lastIndex, true);
        }
        /// <summary>
        /// Rejects runs of 11 or more digits and values above uint.MaxValue, so a ten-digit run
        /// passes only up to 4294967295.
        /// </summary>
        static TextSequenceParsingResult GetTextParsingResult(string text, int firstIndex, int lastIndex, bool needExpand) {
            int digitsCount = lastIndex - firstIndex + 1;
            if (digitsCount >= 11)
                return null;
            long multiplier = 1;
            long numericValue = 0;
            int numberIndex = lastIndex;
            // Accumulates the value right to left, while numberIndex ends at the leftmost nonzero
            // digit, or stays at lastIndex if every digit is zero.
            for (int i = lastIndex; i >= firstIndex; i--) {
                char ch = text[i];
                if (ch > '0') {
                    numberIndex = i;
                }
                numericValue += (ch - '0') * multiplier;
                multiplier *= 10;
            }
            if (numericValue > uint.MaxValue)
                return null;
            // The root is the text without the digits, and NumberIndex is where they started.
            // Width is kept only for a trailing run of more than one digit that starts with zero:
            // "Item 007" keeps 3, while "Item 17" and "Item 0" keep 0.
            return new TextSequenceParsingResult(text.Remove(firstIndex, digitsCount), firstIndex, numericValue, needExpand && (numberIndex > firstIndex) ? digitsCount : 0);
        }
        static bool IsDigit(char c) {
            return c >= '0' && c <= '9';
        }
        /// <summary>
        /// Linear, case-insensitive invariant search that returns the first matching index or -1;
        /// Contains builds on it for the name lookups.
        /// </summary>
        internal static int IndexOf(this string[] names, string value) {
            for (int i = 0; i < names.Length; i++)
                if (StringExtensions.CompareInvariantCultureIgnoreCase(names[i], value) == 0)
                    return i;
            return -1;
        }
        internal static bool Contains(this string[] names, string value) {
            return names.IndexOf(value) >= 0;
        }
        class TextSequenceParsingResult {
            public TextSequenceParsingResult(string root, int numberIndex, long numericValue, int digitsCount) {
                this.Root = root;
                this.NumberIndex = numberIndex;
                this.NumericValue = numericValue;
                this.DigitsCount = digitsCount;
            }
            public long NumericValue { get; set; }
            public int NumberIndex { get; set; }
            public string Root { get; set; }
            public int DigitsCount { get; set; }
        }
    }
    #endregion

    #region SourceSheetDefinitionToTargetCache
    /// <summary>
    /// Maps sheet definitions to integers and adds no members of its own.
    /// </summary>
    public class SourceSheetDefinitionToTargetCache : Dictionary<SheetDefinition, int> {
    }
    #endregion
}
