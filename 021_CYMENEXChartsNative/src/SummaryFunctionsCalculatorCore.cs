/*
 * Computes summary values (minimum, maximum, sum, average and count) over an array of data rows,
 * reading the field named by the first function argument from each row. Every calculation skips
 * rows where that field is missing, DBNull, null or renders as an empty string. It then converts
 * the value's text with the parser matching the kind of value. Minimum and maximum pick their
 * parser and comparer from the series' value scale type and share one generic scan, which also
 * reports the winning row's index. Sum and average have separate numeric and `TimeSpan` forms.
 * Count ignores field contents entirely.
 */
using System;
using System.Globalization;
using CYMENEX.Data;

namespace CYMENEX.Charts.Native {
    public static class SummaryFunctionsCalculatorCore {
        /// <summary>
        /// Single pass that keeps the first usable value and replaces it only when
        /// `compareFunc(new, current)` is true. Because both comparers are strict, ties keep the
        /// earliest row: values 3, 1, 1 with "&lt;" give 1 at index 1. When no row has a usable
        /// value, the result is null and the index is -1. Parse failures from `convertFunc`
        /// propagate to the caller.
        /// </summary>
        static T? CalcValue<T>(string functionArgument, DataSourceValuesCore[] values,
                Func<string, T> convertFunc, Func<T, T, bool> compareFunc, out int resultIndex) where T : struct {
            T? functionValue = null;
            int functionValueIndex = -1;
            for (int i = 0; i < values.Length; i++) {
                object value;
                if (values[i].TryGetValue(functionArgument, out value) && value != DBNull.Value && value != null) {
                    // The value is always turned into text first, so even a row already holding a
                    // double or DateTime is parsed back from its `ToString()` form.
                    string stringValue = value.ToString();
                    if (!String.IsNullOrEmpty(stringValue)) {
                        T objValue = convertFunc(stringValue);
                        if (!functionValue.HasValue || compareFunc(objValue, functionValue.Value)) {
                            functionValueIndex = i;
                            functionValue = objValue;
                        }
                    }
                }
            }
            resultIndex = functionValueIndex;
            return functionValue;
        }
        public static object CalcMin(ISeries series, string[] functionArguments, DataSourceValuesCore[] values, out int minIndex) {
            object result;
            if (series.DataAdapter.ValueScaleType == Scale.DateTime)
                result = CalcValue(functionArguments[0], values,
                    str => Convert.ToDateTime(str), (v1, v2) => DateTime.Compare(v1, v2) < 0, out minIndex);
            else if (series.DataAdapter.ValueScaleType == Scale.TimeSpan)
                result = CalcValue(functionArguments[0], values,
                    str => TimeSpan.Parse(str), (v1, v2) => TimeSpan.Compare(v1, v2) < 0, out minIndex);
            else
                result = CalcValue(functionArguments[0], values,
                    str => Convert.ToDouble(str), (v1, v2) => v1 < v2, out minIndex);
            return result;
        }
        /// <summary>
        /// Mirror of `CalcMin` with "&gt;" comparers, so for equal maxima the earliest row's index
        /// is reported.
        /// </summary>
        public static object CalcMax(ISeries series, string[] functionArguments, DataSourceValuesCore[] values, out int maxIndex) {
            object result;
            if (series.DataAdapter.ValueScaleType == Scale.DateTime)
                result = CalcValue(functionArguments[0], values,
                    str => Convert.ToDateTime(str), (v1, v2) => DateTime.Compare(v1, v2) > 0, out maxIndex);
            else if (series.DataAdapter.ValueScaleType == Scale.TimeSpan)
                result = CalcValue(functionArguments[0], values,
                    str => TimeSpan.Parse(str), (v1, v2) => TimeSpan.Compare(v1, v2) > 0, out maxIndex);
            else
                result = CalcValue(functionArguments[0], values,
                    str => Convert.ToDouble(str), (v1, v2) => v1 > v2, out maxIndex);
            return result;
        }
        /// <summary>
        /// Rows without a usable value add nothing. An empty array, or one with no usable values,
        /// gives 0. Text is parsed with the current culture.
        /// </summary>
        public static double CalcSum(string[] functionArguments, DataSourceValuesCore[] values) {
            double result = 0;
            foreach (var value in values) {
                object val;
                if (value.TryGetValue(functionArguments[0], out val) && val != DBNull.Value && val != null) {
                    string stringValue = val.ToString();
                    if (!String.IsNullOrEmpty(stringValue))
                        result += Convert.ToDouble(stringValue);
                }
            }
            return result;
        }
        /// <summary>
        /// Parses each value with the invariant culture and adds them up. For example, "01:30:00"
        /// and "00:45:00" sum to 02:15:00. With no usable rows the result is a zero `TimeSpan`.
        /// </summary>
        public static TimeSpan CalcTimeSpanSum(string[] functionArguments, DataSourceValuesCore[] values) {
            var result = new TimeSpan();
            foreach (var value in values) {
                object val;
                if (value.TryGetValue(functionArguments[0], out val) && val != DBNull.Value && val != null) {
                    string stringValue = val.ToString();
                    if (!String.IsNullOrEmpty(stringValue))
                        result += TimeSpan.Parse(stringValue, CultureInfo.InvariantCulture);
                }
            }
            return result;
        }
        /// <summary>
        /// Divides by the number of usable rows, not by `values.Length`. Values 2, 4 and one
        /// missing row give 6 / 2 = 3. With no usable rows it returns 0 instead of dividing by
        /// zero.
        /// </summary>
        public static double CalcAverage(string[] functionArguments, DataSourceValuesCore[] values) {
            double result = 0;
            int count = 0;
            foreach (var value in values) {
                object val;
                if (value.TryGetValue(functionArguments[0], out val) && val != DBNull.Value && val != null) {
                    string stringValue = val.ToString();
                    if (!String.IsNullOrEmpty(stringValue)) {
                        result += Convert.ToDouble(stringValue);
                        count++;
                    }
                }
            }
            return count == 0 ? 0 : result / count;
        }
        /// <summary>
        /// Averages in ticks using integer division, so the fraction is truncated. Spans of 1 and 2
        /// ticks average to 1 tick.
        /// </summary>
        public static TimeSpan CalcTimeSpanAverage(string[] functionArguments, DataSourceValuesCore[] values) {
            long result = 0;
            int count = 0;
            foreach (var value in values) {
                object val;
                if (value.TryGetValue(functionArguments[0], out val) && val != DBNull.Value && val != null) {
                    string stringValue = val.ToString();
                    if (!String.IsNullOrEmpty(stringValue)) {
                        result += TimeSpan.Parse(stringValue, CultureInfo.InvariantCulture).Ticks;
                        count++;
                    }
                }
            }
            // Skipping the division when nothing was counted avoids a division by zero and yields
            // a zero `TimeSpan`.
            if (count > 0)
                result /= count;
            return new TimeSpan(result);
        }
        /// <summary>
        /// Counts every row, including rows that lack the field, unlike `CalcAverage`, which counts
        /// only usable rows.
        /// </summary>
        public static int CalcCount(DataSourceValuesCore[] values) {
            return values.Length;
        }
    }
}
