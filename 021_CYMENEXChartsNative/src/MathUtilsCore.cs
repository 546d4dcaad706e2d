/*
 * Clamps a value between two bounds given in either order, for example MinMax(15, 10, 0) returns
 * 10.
 */
using System;
namespace CYMENEX.Charts.Native {
    public static class MathUtilsCore {
        public static double MinMax(double value, double firstBound, double secondBound) {
            double lowBound = Math.Min(firstBound, secondBound);
            double highBound = Math.Max(firstBound, secondBound);
            return Math.Min(Math.Max(value, lowBound), highBound);
        }
    }
}
