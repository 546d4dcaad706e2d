/*
 * X where the line through both points reaches value, or x2 if the line is vertical or flat.
 */
namespace CYMENEX.Charts.Native {
    public static class SplitHelper {
        public static double CalcPointByRangeAnchorValue(double x1, double y1, double x2, double y2, double value) {
            if(x1 == x2 || y1==y2)
                return x2;
            double resultA = (y2 - y1) / (x2 - x1);
            return x2 - (y2 - value) / resultA;
        }
    }
}
