/*
 * Steps a double to the adjacent representable value by adding or subtracting one on its IEEE 754
 * bit pattern.
 */
using System;

namespace CYMENEX.Charts.Native {
    public static class ChartsCommonUtils {
        public static double IncrementDouble(double value) {
            if (Double.IsNaN(value) || Double.IsInfinity(value))
                return value;
            // Positive doubles order like their bit patterns, so +1 moves up. Negative doubles
            // keep their magnitude beside a sign bit, so -1 shrinks the magnitude toward zero,
            // which is also upward. Both zeros step to Double.Epsilon.
            Int64 intValue = BitConverter.DoubleToInt64Bits(value);
            if (value > 0.0)
                return BitConverter.Int64BitsToDouble(intValue + 1);
            else if (value < 0.0)
                return BitConverter.Int64BitsToDouble(intValue - 1);
            else
                return Double.Epsilon;
        }

        public static double DecrementDouble(double value) {
            if (Double.IsNaN(value) || Double.IsInfinity(value))
                return value;
            // Mirror of IncrementDouble: the magnitude shrinks for positive values and grows for
            // negative ones, and zero yields -Double.Epsilon.
            Int64 intValue = BitConverter.DoubleToInt64Bits(value);
            if (value > 0.0)
                return BitConverter.Int64BitsToDouble(intValue - 1);
            else if (value < 0.0)
                return BitConverter.Int64BitsToDouble(intValue + 1);
            else
                return -Double.Epsilon;
        }
    }
}
