/*
 * Groups spreadsheet values by their category text and turns each group into one box-plot item:
 * whiskers, quartiles, median, mean and outliers. UpdateData reads the two references through
 * GetAggregateData, computes the statistics on each sorted group, and raises a single Reset
 * ListChanged. It runs once in the constructor and again on every OnDataChanged. GetMinMax then
 * reports the overall value range of the items. As a binding list, the source is read-only and
 * cannot be sorted.
 */
using CYMENEX.Office;
using CYMENEX.Utils;
using CYMENEX.Utils.Extensions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace CYMENEX.SyvoRia.Model.ModelChart {
    /// <summary>
    /// Holds the statistics for one category. The nullable values stay null when the category has
    /// no numeric values.
    /// </summary>
    public class BoxWhiskerDataItem {
        readonly List<double> outliers;
        public BoxWhiskerDataItem() {
            this.outliers = new List<double>();
        }

        #region props
        public string Name { get; set; }
        public double? Min { get; set; }
        public double? Quartile1 { get; set; }
        public double? Median { get; set; }
        public double? Quartile3 { get; set; }
        public double? Max { get; set; }
        public double? Mean { get; set; }
        public List<double> Outliers { get { return outliers; } }
        #endregion

    }

    public class BoxWhiskerDataSource : List<BoxWhiskerDataItem>, IChartDataSource, IBindingList, IDisposable, IMinMaxSource {
        /// <summary>
        /// Stands in for a blank category name, so all blank argument cells share one non-empty
        /// key.
        /// </summary>
        const string nbsp = "\u00A0";
        /// <summary>
        /// Fence multiplier: values further than 1.5 times the interquartile range beyond a
        /// quartile count as outliers.
        /// </summary>
        const double k = 1.5;

        [SuppressMessage("Microsoft.Design", "CA1026")]
        public BoxWhiskerDataSource(IDataReference arguments, IDataReference values, HistogramQuartileMethod quartileMethod, bool showOutliers = true) {
            Guard.ArgumentNotNull(arguments, "arguments");
            Guard.ArgumentNotNull(values, "values");
            Arguments = arguments;
            Values = values;
            QuartileMethod = quartileMethod;
            ShowOutliers = showOutliers;
            // Statistics are computed eagerly, so the list is filled as soon as construction
            // finishes.
            this.UpdateData();
        }

        #region props
        IDataReference Arguments { get; set; }
        IDataReference Values { get; set; }
        HistogramQuartileMethod QuartileMethod { get; }
        bool ShowOutliers { get; }

        public IChartBase Parent { get; set; }
        #endregion

        #region IChartDataSource
        public IDataReference ArgumentData { get { return Arguments; } }
        #endregion

        public event ListChangedEventHandler ListChanged;

        #region data update
        void UpdateData() {
            // Items are rebuilt from scratch on each update, so no earlier outliers or statistics
            // carry over.
            Clear();
            Dictionary<string, List<double>> data = GetAggregateData();
            foreach (KeyValuePair<string, List<double>> pair in data) {
                BoxWhiskerDataItem item = new BoxWhiskerDataItem() { Name = pair.Key };
                List<double> values = pair.Value;
                int count = values.Count;

                // A category reaches zero values when every value in it was non-numeric. Such a
                // category still gets an item, with every statistic set to null.
                if (count == 0) { 
                    // display empty data sets in chart with empty values
                    item.Mean = null;
                    item.Median = null;
                    item.Quartile1 = null;
                    item.Quartile3 = null;
                    item.Min = null;
                    item.Max = null;
                }
                else if (count == 1) {
                    item.Mean = values[0];
                    item.Median = values[0];
                    item.Quartile1 = values[0];
                    item.Quartile3 = values[0];
                    item.Min = values[0];
                    item.Max = values[0];
                }
                else {
                    // The median, quartile and whisker helpers below all index into the list on
                    // the assumption that it is in ascending order.
                    values.Sort();

                    // The mean uses every value, outliers included.
                    item.Mean = values.Sum() / count;
                    item.Median = GetMedian(values);

                    double quartile1 = GetQuartile(values, 1);
                    double quartile3 = GetQuartile(values, 3);
                    item.Quartile1 = quartile1;
                    item.Quartile3 = quartile3;

                    // Example: sorted values 1, 2, 3, 4, 100 with the inclusive method give Q1 = 2
                    // and Q3 = 4. The fences are 2 - 1.5*2 = -1 and 4 + 1.5*2 = 7, so the whiskers
                    // are 1 and 4 and 100 is an outlier.
                    double lower = quartile1 - k * (quartile3 - quartile1);
                    double upper = quartile3 + k * (quartile3 - quartile1);
                    // Whiskers end at real data values inside the fences, not at the fences
                    // themselves.
                    double min = GetMin(values, lower);
                    double max = GetMax(values, upper);
                    item.Min = min;
                    item.Max = max;

                    // Only values strictly beyond the whiskers are added. They are collected even
                    // when ShowOutliers is false.
                    item.Outliers.AddRange(values.Where(x => x < min || x > max));
                }
                this.Add(item);
            }
            ListChanged?.Invoke(this, new ListChangedEventArgs(ListChangedType.Reset, 0));
        }
        Dictionary<string, List<double>> GetAggregateData() {
            var data = new Dictionary<string, List<double>>();
            // Iterates up to the longer of the two references.
            int count = (int)Math.Max(Arguments.ValuesCount, Values.ValuesCount);
            for (int i = 0; i < count; i++) {
                string category = GetArgument(i);
                double value = GetValue(i);
                List<double> collection;
                // Categories with the same text are merged. A category is created before its value
                // is checked, so a category whose values are all non-numeric still appears, with
                // an empty list.
                if (!data.TryGetValue(category, out collection)) {
                    collection = new List<double>();
                    data[category] = collection;
                }
                // NaN marks a non-numeric value from GetValue, and such values are left out.
                if (!double.IsNaN(value))
                    collection.Add(value);
            }
            return data;
        }
        string GetArgument(int index) {
            string result = string.Empty;
            ICellBase cell = Arguments.GetCell(index);
            if (cell != null) {
                ICell c = cell as ICell;
                // Cells of type ICell supply their display text. Other cells format their raw
                // value through the workbook's data context.
                result = c == null ? cell.Value.ToText(cell.Sheet.Workbook.DataContext).InlineTextValue : c.DisplayText;
            }
            return !String.IsNullOrEmpty(result) ? result : nbsp;
        }
        double GetValue(int index) {
            var value = Values[index];
            // Only a boxed double counts as a value. Any other runtime type, such as int or
            // string, becomes NaN and is skipped.
            return value != null && value.GetType() == typeof(double) ? Convert.ToDouble(value) : Double.NaN;
        }
        #endregion

        #region calculations
        /// <summary>
        /// Expects a sorted list with at least two values. Example: for 1, 2, 3, 4, midIndex is 2,
        /// and the result is (2 + 3) / 2 = 2.5.
        /// </summary>
        double GetMedian(List<double> values) {
            int count = values.Count;
            int midIndex = count / 2;
            if (count % 2 == 0) {
                double lowValue = values[midIndex - 1];
                double highValue = values[midIndex];
                return (lowValue + highValue) / 2;
            }
            return values[midIndex];
        }
        /// <summary>
        /// quartile is 1 or 3, giving a percentile of 0.25 or 0.75. The inclusive method
        /// interpolates at position p*(n-1). The exclusive method pads the list so the position
        /// becomes p*(n+1). With three or fewer values, the exclusive method returns the extremes.
        /// </summary>
        double GetQuartile(List<double> values, double quartile) {
            double percentile = quartile / 4;
            int count = values.Count;
            if (QuartileMethod == HistogramQuartileMethod.Exclusive) {
                if (count <= 3)
                    return quartile == 1 ? values[0] : values[count - 1];
                // Adds temporary sentinels one below the smallest and one above the largest value.
                // Example: 1, 2, 3, 4 becomes 0..5 with lastIndex 5, so Q1 sits at position 1.25
                // and equals 1.25.
                values.Add(values[count - 1] + 1);
                values.Insert(0, values[0] - 1);
                try {
                    return GetQuartileCore(values, count + 1, percentile);
                }
                finally {
                    // The finally block removes both sentinels, even if interpolation throws, so
                    // the later whisker and outlier steps see the original values.
                    values.RemoveAt(0);
                    values.RemoveAt(values.Count - 1);
                }
            }
            return GetQuartileCore(values, count - 1, percentile);
        }
        double GetQuartileCore(List<double> values, int lastIndex, double percentile) {
            double index = percentile * lastIndex;
            var intIndex = (int)Math.Floor(index);
            index -= intIndex;
            // Because the percentile is below 1, intIndex + 1 never exceeds lastIndex. Example:
            // for 2, 4, 6 with the inclusive method, Q1 is at position 0.5 and gives 2*0.5 + 4*0.5
            // = 3.
            return values[intIndex] * (1 - index) + values[intIndex + 1] * index;
        }
        /// <summary>
        /// Scans upward for the first value at or above the lower fence. If no value qualifies, it
        /// falls back to the largest value.
        /// </summary>
        double GetMin(List<double> values, double bound) {
            int count = values.Count;
            for (int i = 0; i < count; i++)
                if (values[i] >= bound)
                    return values[i];
            return values[count - 1];
        }
        /// <summary>
        /// Scans downward for the first value at or below the upper fence. If no value qualifies,
        /// it falls back to the smallest value.
        /// </summary>
        double GetMax(List<double> values, double bound) {
            int count = values.Count;
            for (int i = count - 1; i >= 0; i--)
                if (values[i] <= bound)
                    return values[i];
            return values[0];
        }
        #endregion

        /// <summary>
        /// Disposes both references and clears them to null.
        /// </summary>
        public void Dispose() {
            if (Arguments != null)
                Arguments.Dispose();
            Arguments = null;
            if (Values != null)
                Values.Dispose();
            Values = null;
        }
        /// <summary>
        /// Signals a content change to both references before the items are rebuilt, and the
        /// rebuild ends with a Reset notification.
        /// </summary>
        public void OnDataChanged() {
            if (Arguments != null)
                Arguments.OnContentVersionChanged();
            if (Values != null)
                Values.OnContentVersionChanged();
            this.UpdateData();
        }

        #region IBindingList
        /// <summary>
        /// Callers can read and observe the list but cannot change it. The sort members and sort
        /// operations throw NotSupportedException.
        /// </summary>
        public bool AllowNew { get { return false; } }
        public bool AllowEdit { get { return false; } }
        public bool AllowRemove { get { return false; } }
        public bool SupportsChangeNotification { get { return true; } }
        public bool SupportsSearching { get { return false; } }
        public bool SupportsSorting { get { return false; } }
        public bool IsSorted { get { return false; } }
        public PropertyDescriptor SortProperty { get { throw new NotSupportedException(); } }
        public ListSortDirection SortDirection { get { throw new NotSupportedException(); } }
        public object AddNew() {
            throw new NotSupportedException();
        }
        public void AddIndex(PropertyDescriptor property) {
            throw new NotSupportedException();
        }
        public void ApplySort(PropertyDescriptor property, ListSortDirection direction) {
            throw new NotSupportedException();
        }
        public int Find(PropertyDescriptor property, object key) {
            throw new NotSupportedException();
        }
        public void RemoveIndex(PropertyDescriptor property) {
            throw new NotSupportedException();
        }
        public void RemoveSort() {
            throw new NotSupportedException();
        }
        #endregion

        #region IMinMaxSource
        /// <summary>
        /// Combines the ranges of all items, using NaN to mean "not set yet". Returns null when no
        /// item has statistics.
        /// </summary>
        public Tuple<double, double> GetMinMax() {
            double min = double.NaN;
            double max = double.NaN;
            foreach (BoxWhiskerDataItem item in this) {
                Tuple<double, double> minMax = GetMinMax(item);
                if (minMax != null) {
                    if (double.IsNaN(min))
                        min = minMax.Item1;
                    else
                        min = Math.Min(min, minMax.Item1);
                    if (double.IsNaN(max))
                        max = minMax.Item2;
                    else
                        max = Math.Max(max, minMax.Item2);
                }
            }

            if (double.IsNaN(min))
                return null;
            return new Tuple<double, double>(min, max);
        }
        /// <summary>
        /// A null Min marks an empty item. Otherwise UpdateData has set every statistic, so the
        /// .Value reads succeed. Outliers widen the range only when ShowOutliers is true.
        /// </summary>
        Tuple<double, double> GetMinMax(BoxWhiskerDataItem item) {
            if (!item.Min.HasValue)
                return null;

            double min;
            double max;
            min = item.Min.Value;
            max = item.Min.Value;

            min = Math.Min(min, item.Max.Value);
            max = Math.Max(max, item.Max.Value);
            min = Math.Min(min, item.Mean.Value);
            max = Math.Max(max, item.Mean.Value);
            min = Math.Min(min, item.Median.Value);
            max = Math.Max(max, item.Median.Value);
            if (ShowOutliers) {
                foreach (double value in item.Outliers) {
                    min = Math.Min(min, value);
                    max = Math.Max(max, value);
                }
            }
            return new Tuple<double, double>(min, max);
        }
        #endregion
    }
}
