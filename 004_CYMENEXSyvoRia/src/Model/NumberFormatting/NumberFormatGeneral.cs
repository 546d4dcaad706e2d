/*
 * Writes a number in the General format, either as plain digits or in E notation, depending on how
 * many characters fit. FormatCore works out a character budget and chooses between Regular and
 * Exponent. Regular writes integer and fraction digits taken from a DoubleRepresentation. Exponent
 * writes a mantissa through the same routine and then an E suffix.
 */
using System;
using System.Text;

namespace CYMENEX.SyvoRia.Model.NumberFormatting {
	internal class NumberFormatGeneral : NumberFormatElementBase {
		public static NumberFormatGeneral Instance = new NumberFormatGeneral();
		NumberFormatGeneral() {
		}
		public override NumberFormatDesignator Designator { get { return NumberFormatDesignator.General; } }
		public override void AppendFormat(StringBuilder builder, WorkbookDataContext context) {
			builder.Append(context.NumberFormatLocalizer.Localization.GeneralDesignator);
		}
		protected override void FormatCore(VariantValue variantValue, NumberFormatContext context, NumberFormatResult result) {
			int availableSpaceWidth = context.AvailableSpaceWidth;
			double value = variantValue.NumericValue;
			int charCount;
			if (context.Measurer == null)
				charCount = 12 * 1024 / 48;
			else {
				if (value < 0)
					availableSpaceWidth -= context.Measurer.MeasureStringWidth("-");
				// Counts the characters that fit in widths of the widest digit, after leaving room
				// for a minus sign; zero or fewer is an error.
				charCount = (int)(availableSpaceWidth / context.Measurer.MaxDigitWidth);
				if (charCount <= 0) {
					result.IsError = true;
					return;
				}
			}
			DoubleRepresentation representation = new DoubleRepresentation(value, 0, 0);
			if (value < 0)
				result.Append('-');
			// Caps the budget at 20 significant characters in the in-place editor and 10
			// otherwise, plus one for the separator, giving 21 or 11.
			int maxPrecision = context.InplaceEditorMode ? 15 + 5 : 11 - 1;
			charCount = Math.Min(charCount, maxPrecision + 1);
			// Below 5 characters there is no room for an E suffix, so a number whose integer
			// digits (Exponent + 1) exceed the budget is an error.
			if (charCount < 5) {
				if (representation.Exponent >= 0 && representation.Exponent + 1 > charCount)
					result.IsError = true;
				else
					Regular(representation, charCount, context, result);
			}
			else {
				int expLen;
				// expLen is the width plain notation needs. It is the integer digits for Exponent
				// >= 0, and "0." plus leading zeros plus a digit for -4 to -1 (0.001: 3 + 2 = 5).
				// Below that it is all digits after the zeros (1.5E-6: 2 + 6 + 1 = 9).
				if (representation.Exponent > -5)
					expLen = representation.Exponent >= 0 ? representation.Exponent + 1 : -representation.Exponent + 2;
				else
					expLen = representation.DigitCount - representation.Exponent + 1;
				if (expLen > charCount)
					Exponent(representation, charCount, context, result);
				else
					Regular(representation, charCount, context, result);
			}
		}
		void Exponent(DoubleRepresentation value, int charCount, WorkbookDataContext context, NumberFormatResult result) {
			int exp = value.Exponent;
			value.Exponent = 0;
			// Reserves four characters for E, sign and two exponent digits, five when the exponent
			// has three digits. For example, 123456789012 with 11 characters has exponent 11 and
			// leaves 7 for the mantissa.
			charCount -= Math.Abs(exp) >= 100 ? 5 : 4;
			// If rounding the mantissa changed its exponent, Regular returns the shift and it is
			// added here.
			exp += Regular(value, charCount, context, result, true);
			result.Append('E');
			result.Append(exp > 0 ? '+' : '-');
			exp = Math.Abs(exp);
			if (exp < 10) result.Append('0');
			result.Append(exp); 
		}
		void Regular(DoubleRepresentation value, int charCount, WorkbookDataContext context, NumberFormatResult result) {
			// Fractions keep charCount - 2 digits, leaving room for "0" and the separator. The
			// exponent is checked again because rounding can carry it to 0 or above.
			if (value.Exponent < 0) {
				int digits = Math.Max(0, charCount - 2);
				value = value.Round(digits);
			}
			if (value.Exponent < 0)
				RegularNoInteger(value, charCount, context, result);
			else
				Regular(value, charCount, context, result, false);
		}
		int Regular(DoubleRepresentation value, int charCount, WorkbookDataContext context, NumberFormatResult result, bool exponent) {
			int pointPosition = value.Exponent + 1;
			// The fraction gets whatever fits after the integer digits and one separator
			// character, capped by the digits present; in the example, max(0, min(6, 12) - 1) = 5.
			int digits = Math.Max(0, Math.Min(charCount - 1, value.DigitCount) - pointPosition);
			value = value.Round(digits);
			int exp = 0;
			// Resets a changed exponent to 0 so the mantissa keeps one integer digit; the caller
			// puts the difference into the E suffix.
			if (exponent && value.Exponent != 0) {
				exp = value.Exponent;
				value.Exponent = 0;
			}
			pointPosition = value.Exponent + 1;
			for (int i = 0; i < pointPosition; i++)
				result.Append(value[i]);
			if (value.DigitCount > pointPosition) {
				NumberFormatDecimalSeparator.Instance.FormatEmpty(context, result);
				for (int i = pointPosition; i < value.DigitCount; i++)
					result.Append(value[i]);
			}
			return exp;
		}
		void RegularNoInteger(DoubleRepresentation value, int charCount, WorkbookDataContext context, NumberFormatResult result) {
			result.Append('0');
			if (value.DigitCount > 0) {
				NumberFormatDecimalSeparator.Instance.FormatEmpty(context, result);
				// Writes the -Exponent - 1 zeros that come before the digits; for example,
				// exponent -3 with digits 15 gives 0.0015.
				result.Append('0', -value.Exponent - 1);
				for (int i = 0; i < value.DigitCount; i++)
					result.Append(value[i]);
			}
		}
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// Any NumberFormatGeneral equals any other, which matches the designator-based hash.
		/// </summary>
		public override bool Equals(object obj) { return obj is NumberFormatGeneral; }
		public override INumberFormatElement Clone() { return this; }
	}
}
