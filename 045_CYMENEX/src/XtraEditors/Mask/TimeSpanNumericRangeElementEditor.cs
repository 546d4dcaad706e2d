/*
 * Numeric range editor for one TimeSpan field. It reports insertion failures as a plain false, and
 * it spins with wrap-around, setting the out flag whenever the value wraps past either end of its
 * range.
 */
using CYMENEX.Data.Mask.Internal;
using CYMENEX.Data.Mask;

namespace CYMENEX.XtraEditors.Mask
{
    public class TimeSpanNumericRangeElementEditor : DateTimeNumericRangeElementEditor
    {
        public TimeSpanNumericRangeElementEditor(int minValue, int maxValue, int minDigits, int maxDigits)
            : base(minValue, maxValue, minDigits, maxDigits) {
        }
        public TimeSpanNumericRangeElementEditor(int initialValue, int minValue, int maxValue, int minDigits, int maxDigits)
            : base(initialValue, minValue, maxValue, minDigits, maxDigits) {
        }

        /// <summary>
        /// Any exception from the base insertion is swallowed and reported as a rejected insert.
        /// </summary>
        public override bool Insert(string inserted)
        {
            try
            {
                return base.Insert(inserted);
            }
            catch 
            {
                return false;
            }
        }

        /// <summary>
        /// Example: with a range of 0–23 and a current value of 23, the next value 24 exceeds the
        /// maximum, so it wraps to 0 and isNextUp is true. The method returns true if the value
        /// changed or the editor was touched, and the new value is stored as untouched.
        /// </summary>
        public bool SpinUp(out bool isNextUp)
        {
            int newValue = CurrentValue + 1;
            isNextUp = newValue > MaxValue;
            if (isNextUp)
                newValue = MinValue;
            if (newValue != CurrentValue || Touched)
            {
                SetUntouchedValue(newValue);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Mirror of SpinUp: going below MinValue wraps to MaxValue. The same out flag signals that
        /// the value wrapped, for example from 0 to 23.
        /// </summary>
        public bool SpinDown(out bool isNextUp)
        {
            int newValue = CurrentValue - 1;
            isNextUp = newValue < MinValue;
            if (isNextUp)
                newValue = MaxValue;
            if (newValue != CurrentValue || Touched)
            {
                SetUntouchedValue(newValue);
                return true;
            }
            return false;
        }
    }
}
