/*
 * Formats numbers as a mantissa and an exponent that is a multiple of IntegerCount. The mantissa
 * is laid out over the elements before expIndex using the inherited integer and decimal logic. The
 * exponent's absolute value is laid out over the elements from expIndex to the end. The 'E' and
 * its sign are not stored as elements; AppendFormat and FormatNumeric write them between the two
 * parts. IncreaseDecimal and DecreaseDecimal change only the mantissa and shift expIndex so it
 * still points at the first exponent element.
 */
using System;
using System.Collections.Generic;
using System.Text;

using CYMENEX.Office.Utils;

namespace CYMENEX.SyvoRia.Model.NumberFormatting
{
    public class NumericNumberFormatExponent : NumericNumberFormatSimple
    {
        /// <summary>
        /// When true, a non-negative exponent is shown with '+'; a negative exponent gets '-'
        /// either way. In the format text it chooses 'E+' over 'E-'.
        /// </summary>
        private bool explicitSign;
        /// <summary>
        /// Index of the first exponent element; every element below it belongs to the mantissa.
        /// </summary>
        private int expIndex;
        private int expCount;

        protected NumericNumberFormatExponent()
        {
        }

        public NumericNumberFormatExponent(IEnumerable<INumberFormatElement> elements, NumberFormatDisplayLocaleId locale,
            int integerCount, int decimalCount, int decimalSeparatorIndex, int expIndex, int expCount, bool explicitSign,
            bool grouping, bool isNegativePart)
            : base(elements, locale, 0, integerCount, decimalCount, 0, decimalSeparatorIndex, grouping, isNegativePart)
        {
            this.explicitSign = explicitSign;
            this.expIndex = expIndex;
            this.expCount = expCount;
        }

        /// <summary>
        /// Writes the mantissa elements through AppendSimple, so group separators and scaling
        /// commas are regenerated, then 'E' and its sign, then the exponent elements as stored.
        /// </summary>
        public override void AppendFormat(StringBuilder builder, WorkbookDataContext context)
        {
            AppendSimple(builder, expIndex - 1, context);
            builder.Append('E');
            builder.Append(explicitSign ? '+' : '-');
            for (int i = expIndex; i < Count; i++)
                this[i].AppendFormat(builder, context);
        }

        public override NumberFormatResult FormatNumeric(VariantValue value, NumberFormatContext context)
        {
            if (!value.IsNumeric)
                return new NumberFormatResult(value.ToText(context).InlineTextValue);
            NumberFormatResult result = new NumberFormatResult();
            int exp;
            // Zero gets exponent 0, and each mantissa element formats the value directly, without
            // any exponent calculation.
            if (value.NumericValue == 0)
            {
                exp = 0;
                for (int i = 0; i < expIndex; i++)
                    this[i].Format(value, context, result);
            }
            else
            {
                Tuple<DoubleRepresentation, int> vt = CalculateExponent(value.NumericValue);
                exp = vt.Item2;
                FormatSimple(vt.Item1, context, result, expIndex - 1);
            }
            result.Append('E');
            if (exp < 0)
                result.Append('-');
            else if (explicitSign)
                result.Append('+');
            NumberFormatResult expResult = new NumberFormatResult();
            // The exponent is placed right to left, from the last element down to expIndex, with
            // expCount digit slots and no grouping. It goes into its own result so it can be
            // appended after the mantissa; its sign was written above.
            FormatIntegerPart(new DoubleRepresentation(Math.Abs(exp)), Count - 1, expIndex, expCount, false, context, expResult);
            result.Append(expResult);
            // The mantissa is built from the absolute value, so the minus sign of a negative
            // number is applied here, once, to the whole text.
            ApplyNegativeSign(result, value.NumericValue < 0);
            return result;
        }

        Tuple<DoubleRepresentation, int> CalculateExponent(double numericValue)
        {
            DoubleRepresentation valueEx = new DoubleRepresentation(Math.Abs(numericValue), 0, 0);
            // The exponent is rounded down to a multiple of IntegerCount: with 3, an exponent of
            // 4 gives 3 and -4 gives -6.
            int exp = valueEx.Exponent / IntegerCount * IntegerCount;
            // Integer division truncates toward zero, so a negative exponent lands one step too
            // high: -4 / 3 * 3 is -3, and since -4 < -3 it moves down to -6.
            if (valueEx.Exponent < exp)
                exp -= IntegerCount;
            valueEx.Exponent -= exp;
            DoubleRepresentation rounded = valueEx.Round(DecimalCount);
            // Rounding can carry the mantissa's exponent up to IntegerCount. In that case the
            // mantissa is shifted down by one more IntegerCount and exp is raised to match.
            if (rounded.Exponent >= IntegerCount)
            {
                rounded.Exponent -= IntegerCount;
                exp += IntegerCount;
            }
            return new Tuple<DoubleRepresentation, int>(rounded, exp);
        }

        public override VariantValue Round(VariantValue value, WorkbookDataContext context)
        {
            if (!value.IsNumeric || value.NumericValue == 0)
                return value;
            Tuple<DoubleRepresentation, int> vt = CalculateExponent(value.NumericValue);
            DoubleRepresentation valueEx = vt.Item1;
            // Puts the exponent back onto the rounded mantissa, giving the number rounded to the
            // decimals the mantissa shows.
            valueEx.Exponent += vt.Item2;
            return valueEx.ToDouble();
        }

        public override void IncreaseDecimal()
        {
            IncreaseDecimal(expIndex - 1);
            // The base call has already raised DecimalCount. If it is now 1, a separator and a
            // zero were inserted (two elements); otherwise one digit was inserted. expIndex moves
            // by that many.
            expIndex += DecimalCount == 1 ? 2 : 1;
        }

        public override void DecreaseDecimal()
        {
            if (DecimalCount == 0)
                return;
            DecreaseDecimal(expIndex - 1);
            // After the base call, a DecimalCount of 0 means both the last decimal digit and the
            // separator were removed, so expIndex drops by two; otherwise it drops by one.
            expIndex -= DecimalCount == 0 ? 2 : 1;
        }

        public override int GetHashCode()
        {
            return HashCodeCalculator.CalcHashCode32(
                base.GetHashCode(),
                expIndex,
                expCount,
                explicitSign ? 1 : 0
            );
        }

        public override bool Equals(object obj)
        {
            NumericNumberFormatExponent other = obj as NumericNumberFormatExponent;
            if (other == null)
                return false;
            if (expIndex != other.expIndex ||
                expCount != other.expCount ||
                explicitSign != other.explicitSign)
                return false;
            return base.Equals(obj);
        }

        public override void CopyFrom(INumberFormat value)
        {
            NumericNumberFormatExponent nf = value as NumericNumberFormatExponent;
            expIndex = nf.expIndex;
            expCount = nf.expCount;
            explicitSign = nf.explicitSign;
            base.CopyFrom(value);
        }

        public override SimpleNumberFormat Clone()
        {
            NumericNumberFormatExponent format = new NumericNumberFormatExponent();
            format.CopyFrom(this);
            return format;
        }
    }
}
