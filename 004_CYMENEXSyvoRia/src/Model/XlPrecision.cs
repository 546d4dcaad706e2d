/*
 * Floating-point helpers used by the worksheet functions. ReduceTo15Digits rounds a double to 15
 * significant digits, AlmostEqualRelative decides whether a residue is negligible next to two
 * operands, and the sign tests treat zero as having no sign.
 */
using System;

namespace CYMENEX.SyvoRia.Model {
    internal static class XlPrecision {
        /// <summary>
        /// exponentMask selects the 11 IEEE 754 exponent bits of a double, and zeroOffset is the
        /// biased exponent 1023 shifted into place, meaning 2^0.
        /// </summary>
        const long exponentMask = 0x7ff0000000000000;
        const long zeroOffset = 0x3ff0000000000000;
        const long bias = 1023;
        const long smallestExponent = 1;
        /// <summary>
        /// This value and smallestExponent bound the biased exponents of normal, finite doubles.
        /// </summary>
        const long highestExponent = 2046;
        const double minDecimalValue = -7.922816251426434e28;
        const double maxDecimalValue = 7.922816251426434e28;
        const double eps = 1e-15;

        static readonly double thresholdDivider = Math.Pow(2, 50);

        public static double ReduceTo15Digits(double value) {
            if (double.IsNaN(value) || double.IsInfinity(value) || value == 0)
                return value;
            // The scale puts 15 significant digits before the point: for 123.456, floor(log10) is
            // 2, so the multiplier is 10^12, and the value is rounded and then divided back.
            double exponentMultiplier = Math.Pow(10, 15 - (Math.Floor(Math.Log10(Math.Abs(value))) + 1));
            double newVal = value * exponentMultiplier;
            // For very small magnitudes the multiplier itself overflows to infinity, and those
            // values take the fallbacks below.
            if (!double.IsInfinity(newVal))
                return Math.Round(newVal, MidpointRounding.AwayFromZero) / exponentMultiplier;
            if (IsConvertibleToDecimal(value))
                return (double)(decimal)value;
            long longVal = BitConverter.DoubleToInt64Bits(value);
            long exponent = (longVal & exponentMask);
            long exp = (exponent >> 52) - bias;
            // The exponent is forced to zero so the mantissa becomes a value in [1,2). That value
            // is rounded through decimal, and its new exponent is then shifted by the saved one.
            longVal = longVal & ~exponentMask | zeroOffset;
            double doubleVal = BitConverter.Int64BitsToDouble(longVal);
            doubleVal = (double)(decimal)doubleVal;
            longVal = BitConverter.DoubleToInt64Bits(doubleVal);
            exponent = (longVal & exponentMask);
            exponent = (exponent >> 52) + exp;
            // If restoring the exponent would leave the normal range, the input is returned
            // unchanged.
            if (exponent < smallestExponent || exponent > highestExponent)
                return value;
            longVal = longVal & ~exponentMask | (exponent << 52);
            return BitConverter.Int64BitsToDouble(longVal);
        }
        public static bool IsConvertibleToDecimal(double value) {
            return value >= minDecimalValue &&
                value <= maxDecimalValue &&
                Math.Abs(value) >= 0.1;
        }
        public static double ReducePrecision(double value) {
            double multiplier = 5;
            double newVal = value * multiplier;
            if (!double.IsInfinity(newVal))
                value = newVal - (newVal - value);
            return value;
        }
        public static bool AlmostEqualRelative(double a, double b, double c) {
            a = Math.Abs(a);
            b = Math.Abs(b);
            double d = Math.Max(a, b);
            long longVal = BitConverter.DoubleToInt64Bits(d);
            // The exponent is raised by one, so for d in [2^k, 2^(k+1)) the threshold is
            // 2^(k+1)/2^50, which is 2^(k-49).
            long exponent = ((longVal & exponentMask) >> 52) + 1;
            // Infinite or NaN inputs, and the very top exponent, fall back to comparing against d
            // times 1e-15.
            if (exponent < smallestExponent || exponent > highestExponent) {
                return Math.Abs(c) <= d * eps;
            }
            double treshold = BitConverter.Int64BitsToDouble(exponent << 52) / thresholdDivider;
            return Math.Abs(c) < treshold;
        }
        public static bool OppositeSign(double a, double b) {
            int i = Math.Sign(a);
            int j = Math.Sign(b);
            // Zero counts as neither sign, so OppositeSign(0, -1) is false.
            return i != j && i != 0 && j != 0;
        }
        public static bool SameSign(double a, double b) {
            int i = Math.Sign(a);
            int j = Math.Sign(b);
            return i == j && i != 0 && j != 0;
        }
    }
}
