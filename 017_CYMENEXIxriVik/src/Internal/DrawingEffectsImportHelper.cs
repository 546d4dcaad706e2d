/*
 * Converts picture contrast and brightness between binary-file values and model units, and unpacks
 * colors stored as integers. Contrast goes through a 101-entry lookup table whose index, shifted
 * by 50 and scaled by 2000, spans model values from -100000 to 100000. Brightness is a linear
 * scale against 65536.
 */
using System;
using CYMENEX.IxriVik.Utils;
using CYMENEX.IxriVik.Model;
using CYMENEX.Utils;
using System.Drawing;

namespace CYMENEX.IxriVik.Internal {
    public static class DrawingEffectsImportHelper {
        /// <summary>
        /// Binary brightness is a fraction of 65536.
        /// </summary>
        const int denominator = 65536;
        #region Contrast
        /// <summary>
        /// Sorted ascending with no duplicates, as the binary search needs; the index is the
        /// contrast step, and 50 (value 65536) is neutral.
        /// </summary>
        readonly static int[] contrastBinaryToProcentsMap = new int[] {
            0 /* 0     */ , 1311/* 2     */, 2621/* 4     */, 3932/* 6     */, 5243/* 8     */, 6554/* 10    */, 7864/* 12    */, 9175/* 14    */, 10486/* 16    */, 11796/* 18    */, 13107/* 20    */, 14418/* 22    */, 15729/* 24    */, 17039/* 26    */, 18350/* 28    */, 19661/* 30    */, 20972/* 32    */, 22282/* 34    */, 23593/* 36    */, 24904/* 38    */, 26214/* 40    */, 27525/* 42    */, 28836/* 44    */, 30147/* 46    */, 31457/* 48    */, 32768/* 50    */, 34079/* 52    */, 35389/* 54    */, 36700/* 56    */, 38011/* 58    */, 39322/* 60    */, 40632/* 62    */, 41943/* 64    */, 43254/* 66    */, 44564/* 68    */, 45875/* 70    */, 47186/* 72    */, 48497/* 74    */, 49807/* 76    */, 51118/* 78    */, 52429/* 80    */, 53740/* 82    */, 55050/* 84    */, 56361/* 86    */, 57672/* 88    */, 58982/* 90    */, 60293/* 92    */, 61604/* 94    */, 62915/* 96    */, 64225/* 98    */, 65536/* 100   */, 66873/* 101.3 */, 68267/* 102.6 */, 69719/* 103.9 */, 71235/* 105.2 */, 72812/* 106.5 */, 74473/* 107.8 */, 76205/* 109.1 */, 78019/* 110.4 */, 79922/* 111.7 */, 81920/* 113   */, 84021/* 114.3 */, 86232/* 115.6 */, 88562/* 116.9 */, 91022/* 118.2 */, 93623/* 119.5 */, 96376/* 120.8 */, 99297/* 122.1 */, 102400/* 123.4 */, 105703/* 124.7 */, 109227/* 126   */, 112993/* 127.3 */, 117029/* 128.6 */, 121363/* 129.9 */, 126031/* 131.2 */, 131072/* 132.5 */, 136533/* 133.8 */, 142470/* 135.1 */, 148945/* 136.4 */, 156038/* 137.7 */, 163840/* 139   */, 172463/* 140.3 */, 182044/* 141.6 */, 192753/* 142.9 */, 204800/* 144.2 */, 218453/* 145.5 */, 234057/* 146.8 */, 252062/* 148.1 */, 273067/* 149.4 */, 297891/* 150.7 */, 327680/* 152   */, 364089/* 153.3 */, 409600/* 154.6 */, 468114/* 155.9 */, 546133/* 157.2 */, 655360/* 158.5 */, 819200/* 159.8 */, 1092267/* 161.1 */, 1638400/* 162.4 */, 3276800/* 163.7 */, Int32.MaxValue/* 165   */
        };

        public static int ContrastFromBinaryToModelUnits(int value) {
            // An exact match gives its index; otherwise the insertion point, the first larger
            // entry, is used. The last entry is Int32.MaxValue, so the index stays within 0..100.
            // For example, 1000 lies between 0 and 1311, giving index 1 and then -98000.
            int result = FindClosestItemIndex(value, contrastBinaryToProcentsMap);
            result -= 50;
            return result * 1000 * 2;
        }

        public static int BrightnessFromBinaryToModelUnits(int value) {
            // Inverse of BrightnessFromModelUnitsToBinary: here 2*value is scaled by 100000 over
            // 65536, there value is scaled by 65536 over 200000.
            return MathUtils.MulDivRoundChecked(2 * value, 100000, denominator);
        }

        public static int ContrastFromModelUnitsToBinary(int value) {
            // Round trip example: 2000 gives index 51, table value 66873, which searches back to
            // index 51 and 2000. Math.Round rounds halves to even, so 1000 gives index 50 and 3000
            // gives index 52. Inputs outside about ±101000 produce an index outside the table and
            // throw.
            int index = (int)Math.Round((float)(value / 1000f / 2f)) + 50;
            return contrastBinaryToProcentsMap[index];
        }

        public static int BrightnessFromModelUnitsToBinary(int value) {
            return MathUtils.MulDivRoundChecked(value, denominator, 200000);
        }

        #endregion

        public static Color GetColorProperty(int colorValue) {
            // The low byte becomes the first component, bits 8–15 the second and bits 16–23 the
            // third; the top byte is dropped.
            return DXColor.FromArgb(colorValue & 0xFF, (colorValue & 0xFF00) >> 8, (colorValue & 0xFF0000) >> 16);
        }

        /// <summary>
        /// Returns the index of the first entry not less than value, which is not always the
        /// nearest one.
        /// </summary>
        static int FindClosestItemIndex(int value, int[] sortedArray) {
            int result = System.Array.BinarySearch(sortedArray, value);
            if (result < 0)
                result = ~result;
            return result;
        }
    }
}
