/*
 * Three-way compare of doubles in which NaN compares equal to every value and returns 0.
 */
namespace CYMENEX.Charts.Native
{
    public static class SortingUtils
    {
        public static int CompareDoubles(double number1, double number2)
        {
            if (number1 < number2)
                return -1;
            else if (number1 > number2)
                return 1;
            else
                return 0;
        }
    }
}
