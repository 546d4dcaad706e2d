/*
 * Lays a number out over a list of format elements. The value is scaled by its percent and
 * display-factor counts, rounded to decimalCount, and split at the decimal separator element.
 * IntegerPartFormatter places the integer part right to left, pairing digit elements with value
 * digits from the units digit leftward. The decimal part is placed left to right from the first
 * decimal. Group separators and trailing scaling commas are not stored as elements; they come from
 * grouping and displayFactor both when formatting and when writing the format text.
 * IncreaseDecimal and DecreaseDecimal edit the list and keep decimalCount and
 * decimalSeparatorIndex in step with it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;

using CYMENEX.Office;
using CYMENEX.Office.Utils;

namespace CYMENEX.SyvoRia.Model.NumberFormatting
{
    public class NumericNumberFormatSimple : SimpleNumberFormat
    {
        /// <summary>
        /// Used for a single integer-part layout. It tracks two positions that both move right to
        /// left: the element index and valueDigitIndex in the value's digits. digitIndex counts
        /// only the digit slots used so far.
        /// </summary>
        private class IntegerPartFormatter
        {
            private readonly NumericNumberFormatSimple formatting;
            private readonly DoubleRepresentation value;
            private readonly int startIndex;
            private readonly int endIndex;
            private readonly int digitsCount;
            private readonly int decimalSeparatorIndex;
            private readonly bool grouping;
            private readonly NumberFormatContext context;
            private readonly NumberFormatResult result;
            /// <summary>
            /// Scratch buffer: each element's text is built here, inserted into result, and then
            /// its text is cleared for the next element.
            /// </summary>
            private readonly NumberFormatResult resultT;
            private int valueDigitIndex;
            private int digitIndex;
            private Action<INumberFormatElement, VariantValue> elementFormatter;

            public IntegerPartFormatter(NumericNumberFormatSimple formatting, DoubleRepresentation value,
                int startIndex, int endIndex, int digitsCount, int decimalSeparatorIndex, bool grouping,
                NumberFormatContext context, NumberFormatResult result)
            {
                this.formatting = formatting;
                this.value = value;
                this.startIndex = startIndex;
                this.endIndex = endIndex;
                this.digitsCount = digitsCount;
                this.decimalSeparatorIndex = decimalSeparatorIndex;
                this.grouping = grouping;
                this.context = context;
                this.result = result;
                this.resultT = new NumberFormatResult();
                // Starts at the digit just left of the first decimal, which is the units digit.
                this.valueDigitIndex = value.FirstDecimal - 1;
                this.digitIndex = 0;
            }

            public void Format()
            {
                int index = startIndex;
                elementFormatter = delegate(INumberFormatElement element, VariantValue valuee)
                {
                    element.Format(valuee, context, resultT);
                };
                // Phase one: while digit slots and value digits both remain, each element from
                // startIndex downward is formatted. Non-digit elements in between are written
                // empty and do not use up a slot.
                while (digitIndex < digitsCount && valueDigitIndex >= 0)
                    Format(formatting[index--]);
                // Phase two: value digits beyond the format's slots are still shown, each as a
                // zero-digit element, so 12345 in a one-digit format prints all five digits. They
                // are dropped only when the part has no digit slots and there is no decimal
                // separator.
                if (digitsCount > 0 || decimalSeparatorIndex >= 0)
                    while (valueDigitIndex >= 0)
                        Format(NumberFormatDigitZero.Instance);
                elementFormatter = delegate(INumberFormatElement element, VariantValue valuee)
                {
                    element.FormatEmpty(context, resultT);
                };
                // Phase three: the remaining elements down to endIndex, including digit slots with
                // no value digit left, are formatted empty.
                while (index >= endIndex)
                    Format(formatting[index--]);
                // An error from any element sticks to result; the color is whatever the scratch
                // buffer holds after the last element.
                result.IsError = result.IsError || resultT.IsError;
                result.Color = resultT.Color;
            }

            void Format(INumberFormatElement element)
            {
                if (element.IsDigit)
                {
                    elementFormatter(element, value[valueDigitIndex]);
                    // After every third digit counted from the right, a separator is added behind
                    // that digit in the same chunk: for 1234, the chunk '1,' goes in before '234'.
                    // Empty slots from phase three get no separator unless value digits remain.
                    if (grouping && digitIndex % 3 == 0 && digitIndex != 0)
                        if (valueDigitIndex >= 0 || ReferenceEquals(element, NumberFormatDigitZero.Instance))
                            NumberFormatGroupSeparator.Instance.FormatEmpty(context, resultT);
                    valueDigitIndex--;
                    digitIndex++;
                }
                else
                    element.FormatEmpty(context, resultT);
                result.Insert(resultT);
                resultT.ClearText();
            }
        }

        private bool isNegativePart;
        private bool grouping;
        private int percentCount;
        private int integerCount;
        private int decimalCount;
        /// <summary>
        /// Count of trailing scaling commas. It is passed with percentCount to
        /// DoubleRepresentation, and Round undoes that shift through the exponent.
        /// </summary>
        private int displayFactor;
        /// <summary>
        /// Index of the decimal separator element, or a negative value when the format has no
        /// decimals.
        /// </summary>
        private int decimalSeparatorIndex;

        protected NumericNumberFormatSimple()
        {
        }

        public NumericNumberFormatSimple(IEnumerable<INumberFormatElement> elements, NumberFormatDisplayLocaleId locale,
            int percentCount, int integerCount, int decimalCount, int displayFactor, int decimalSeparatorIndex, bool grouping,
            bool isNegativePart)
            : base(elements, locale)
        {
            this.percentCount = percentCount;
            this.integerCount = integerCount;
            this.decimalCount = decimalCount;
            this.displayFactor = displayFactor;
            this.decimalSeparatorIndex = decimalSeparatorIndex;
            this.grouping = grouping;
            this.isNegativePart = isNegativePart;
        }

        #region Properties

        public override NumberFormatType Type { [DebuggerStepThrough]get { return NumberFormatType.Numeric; } }
        protected bool IsNegativePart { [DebuggerStepThrough]get { return isNegativePart; } set { isNegativePart = value; } }
        internal bool Grouping { [DebuggerStepThrough]get { return grouping; } set { grouping = value; } }
        internal int DecimalSeparatorIndex { [DebuggerStepThrough]get { return decimalSeparatorIndex; } set { decimalSeparatorIndex = value; } }
        protected int PercentCount { [DebuggerStepThrough]get { return percentCount; } set { percentCount = value; } }
        internal int IntegerCount { [DebuggerStepThrough]get { return integerCount; } set { integerCount = value; } }
        internal int DecimalCount { [DebuggerStepThrough]get { return decimalCount; } set { decimalCount = value; } }
        protected int DisplayFactor { [DebuggerStepThrough]get { return displayFactor; } set { displayFactor = value; } }

        #endregion
        public override NumberFormatType GetType(VariantValue value, WorkbookDataContext context)
        {
            return NumberFormatType.Numeric;
        }

        public override void AppendFormat(StringBuilder builder, WorkbookDataContext context)
        {
            AppendSimple(builder, Count - 1, context);
        }

        /// <summary>
        /// Writes elements 0 through endIndex as format text and recreates the separators the list
        /// does not store. With grouping, a separator follows each integer digit whose remaining
        /// count is a nonzero multiple of three, so four integer digits give '0,000'. With
        /// displayFactor &gt; 0, the digits up to the last decimal are written, then one separator
        /// per displayFactor.
        /// </summary>
        protected void AppendSimple(StringBuilder builder, int endIndex, WorkbookDataContext context)
        {
            int index = 0;
            INumberFormatElement element;
            int count = integerCount;
            if (grouping)
                while (count > 0)
                {
                    element = this[index++];
                    element.AppendFormat(builder, context);
                    if (element.IsDigit)
                    {
                        count--;
                        if (count % 3 == 0 && count != 0)
                            NumberFormatGroupSeparator.Instance.AppendFormat(builder, context);
                    }
                }
            if (displayFactor > 0)
            {
                // Without grouping, count still holds integerCount, so this loop covers all
                // integer and decimal digits; with grouping it is 0 here and covers only the
                // decimals.
                count += decimalCount;
                while (count > 0)
                {
                    element = this[index++];
                    element.AppendFormat(builder, context);
                    if (element.IsDigit)
                        count--;
                }
                for (int i = displayFactor; i > 0; i--)
                    NumberFormatGroupSeparator.Instance.AppendFormat(builder, context);
            }
            while (index <= endIndex)
                this[index++].AppendFormat(builder, context);
        }

        public override NumberFormatResult FormatNumeric(VariantValue value, NumberFormatContext context)
        {
            NumberFormatResult result = new NumberFormatResult();
            DoubleRepresentation valueEx = new DoubleRepresentation(value.NumericValue, percentCount, displayFactor);
            // The value is scaled and rounded to decimalCount, then laid over every element.
            FormatSimple(valueEx.Round(decimalCount), context, result, Count - 1);
            return result;
        }

        protected void FormatSimple(DoubleRepresentation value, NumberFormatContext context, NumberFormatResult result,
            int endIndex)
        {
            // With no separator, the whole list is one integer part, walked from endIndex down to
            // 0. Otherwise the truncated value fills the elements left of the separator and the
            // decimal digits fill those after it.
            if (decimalSeparatorIndex < 0)
                FormatIntegerPart(value, endIndex, 0, integerCount, grouping, context, result);
            else {
                FormatIntegerPart(value.Truncate(), decimalSeparatorIndex - 1, 0, integerCount, grouping, context, result);
                NumberFormatDecimalSeparator.Instance.FormatEmpty(context, result);
                FormatDecimalPart(value, decimalSeparatorIndex + 1, endIndex, decimalCount, context, result);
            }
            ApplyNegativeSign(result, value.Negative);
        }

        protected void FormatIntegerPart(DoubleRepresentation value, int startIndex, int endIndex, int digitsCount,
            bool grouping, NumberFormatContext context, NumberFormatResult result)
        {
            IntegerPartFormatter formatter = new IntegerPartFormatter(this, value, startIndex, endIndex, digitsCount,
                decimalSeparatorIndex, grouping, context, result);
            formatter.Format();
        }

        void FormatDecimalPart(DoubleRepresentation value, int startIndex, int endIndex, int digitsCount,
            NumberFormatContext context, NumberFormatResult result)
        {
            int digitIndex = startIndex;
            // Value digits are placed left to right from the first decimal while both digits and
            // elements remain; any elements left up to endIndex are then written empty.
            for (int valueDigitIndex = value.FirstDecimal; valueDigitIndex < value.DigitCount && digitIndex < Count; digitIndex++)
            {
                INumberFormatElement element = this[digitIndex];
                if (element.IsDigit)
                {
                    element.Format(value[valueDigitIndex], context, result);
                    valueDigitIndex++;
                }
                else
                    element.FormatEmpty(context, result);
            }
            while (digitIndex <= endIndex)
            {
                this[digitIndex].FormatEmpty(context, result);
                digitIndex++;
            }
        }

        protected void ApplyNegativeSign(NumberFormatResult result, bool negativeNumber)
        {
            // A '-' is added only for a negative value in a format not marked as the negative
            // part.
            if (!isNegativePart & negativeNumber)
                result.Insert('-');
        }

        public override VariantValue Round(VariantValue value, WorkbookDataContext context)
        {
            if (!value.IsNumeric)
                return value;
            DoubleRepresentation valueEx = new DoubleRepresentation(value.NumericValue, percentCount, displayFactor);
            valueEx = valueEx.Round(DecimalCount);
            // Subtracts percentCount * 2 - displayFactor * 3 from the exponent to undo the
            // constructor's scaling. One percent sign gives a shift of 2; one display comma gives
            // -3.
            valueEx.Exponent -= (percentCount * 2 - displayFactor * 3);
            return valueEx.ToDouble();
        }

        public override void IncreaseDecimal()
        {
            IncreaseDecimal(Count - 1);
        }

        protected void IncreaseDecimal(int startIndex)
        {
            // Finds the rightmost digit at or before startIndex. With no decimals yet, a separator
            // and a zero digit are inserted after it and decimalSeparatorIndex is set. Otherwise a
            // clone of that digit is inserted after it, so the new decimal repeats the last
            // placeholder's kind.
            for (int i = startIndex; i >= 0; i--)
            {
                INumberFormatElement element = this[i];
                if (element.IsDigit)
                {
                    if (DecimalCount == 0)
                    {
                        DecimalSeparatorIndex = ++i;
                        Insert(i, NumberFormatDecimalSeparator.Instance);
                        Insert(++i, NumberFormatDigitZero.Instance);
                    }
                    else
                        Insert(++i, element.Clone());
                    break;
                }
            }
            DecimalCount++;
        }

        public override void DecreaseDecimal()
        {
            if (DecimalCount == 0)
                return;
            DecreaseDecimal(Count - 1);
        }

        protected void DecreaseDecimal(int startIndex)
        {
            // Removes the rightmost digit at or before startIndex; the public callers return early
            // when DecimalCount is 0. If that digit was the last decimal, the separator is removed
            // too and its index becomes -1.
            for (int i = startIndex; i >= 0; i--)
                if (this[i].IsDigit)
                {
                    RemoveAt(i);
                    break;
                }
            if (DecimalCount == 1)
            {
                RemoveAt(decimalSeparatorIndex);
                decimalSeparatorIndex = -1;
            }
            DecimalCount--;
        }

        public override int GetHashCode()
        {
            return HashCodeCalculator.CalcHashCode32(
                base.GetHashCode(),
                decimalCount,
                grouping ? 1 : 0,
                HashCodeCalculator.CalcHashCode32(
                    decimalSeparatorIndex,
                    displayFactor,
                    integerCount,
                    isNegativePart ? 1 : 0,
                    percentCount)
            );
        }

        public override bool Equals(object obj)
        {
            // The base compares type, element count, locale and elements first; the numeric
            // settings are compared only after that.
            if (!base.Equals(obj))
                return false;
            NumericNumberFormatSimple other = obj as NumericNumberFormatSimple;
            if (other == null)
                return false;
            if (decimalCount != other.decimalCount ||
                decimalSeparatorIndex != other.decimalSeparatorIndex ||
                displayFactor != other.displayFactor ||
                grouping != other.grouping ||
                integerCount != other.integerCount ||
                isNegativePart != other.isNegativePart ||
                percentCount != other.percentCount)
                return false;
            return true;
        }

        public override void CopyFrom(INumberFormat value)
        {
            // Copies the numeric settings. The base call then clears the list, adds clones of
            // value's elements and copies the locale.
            NumericNumberFormatSimple nf = value as NumericNumberFormatSimple;
            isNegativePart = nf.isNegativePart;
            grouping = nf.grouping;
            percentCount = nf.percentCount;
            integerCount = nf.integerCount;
            decimalCount = nf.decimalCount;
            displayFactor = nf.displayFactor;
            decimalSeparatorIndex = nf.decimalSeparatorIndex;
            AddRange(this);
            base.CopyFrom(value);
        }

        public override SimpleNumberFormat Clone()
        {
            NumericNumberFormatSimple format = new NumericNumberFormatSimple();
            format.CopyFrom(this);
            return format;
        }
    }
}
