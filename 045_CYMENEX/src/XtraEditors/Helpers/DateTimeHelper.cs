/*
 * Clamps DateTime and DateOnly values into a range and converts boxed date values between the two
 * types.
 */
using System;
namespace CYMENEX.XtraEditors.Helpers {
	public sealed class DateTimeHelper {
		/// <summary>
		/// The private constructor leaves only the static members usable.
		/// </summary>
		DateTimeHelper() { }
		/// <summary>
		/// Takes year, month and day from source and the time of day from target.
		/// </summary>
		static DateTime AssignDatePart(DateTime target, DateTime source) {
			return new DateTime(source.Year, source.Month, source.Day, target.Hour, target.Minute, target.Second, target.Millisecond);
		}
        /// <summary>
        /// Moves the date part into range first, keeping the time of day, then clamps the full
        /// value; a maxValue of DateTime.MinValue means no upper bound. Example: 10:30 on a day
        /// before min's 08:00 day becomes 10:30 on min's day; were min at 12:00, the result would
        /// be min itself.
        /// </summary>
        public static DateTime FitDateTime(DateTime value, DateTime minValue, DateTime maxValue)
        {
			if(value.Date < minValue.Date) {
				value = AssignDatePart(value, minValue);
			}
			if(maxValue != DateTime.MinValue && value.Date > maxValue.Date) {
				value = AssignDatePart(value, maxValue);
			}
			if(value < minValue) {
				value = minValue;
			}
			if(maxValue != DateTime.MinValue && value > maxValue) {
				value = maxValue;
			}
			return value;
		}
        /// <summary>
        /// Unlike the DateTime overload, there is no sentinel for an open upper bound.
        /// </summary>
        public static DateOnly FitDateTime(DateOnly value, DateOnly minValue, DateOnly maxValue)
        {
            if (value < minValue)
            {
                return minValue;
            }
            if (value > maxValue)
            {
                return maxValue;
            }
            return value;
        }
        /// <summary>
        /// A DateOnly becomes midnight of that day; null or any other type yields defaultValue.
        /// </summary>
        public static DateTime ToDateTime(object dateObject, DateTime defaultValue)
        {
            DateTime res = defaultValue;
            if (dateObject is DateTime) res = (DateTime)dateObject;
            if (dateObject is DateOnly) res = ((DateOnly)dateObject).ToDateTime(TimeOnly.MinValue);
            return res;
        }
        public static DateOnly ToDateOnly(object dateObject, DateOnly defaultValue)
        {
            DateOnly res = defaultValue;
            // The time of day is dropped.
            if (dateObject is DateTime) res = DateOnly.FromDateTime((DateTime)dateObject);
            if (dateObject is DateOnly) res = (DateOnly)dateObject;
            return res;
        }
    }
}
