/*
 * Chart data source for a waterfall series that also reports the value range of its running total.
 * Points listed as subtotals reset that total to their own value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CYMENEX.Charts.Model;

namespace CYMENEX.SyvoRia.Model.ModelChart {
    public class WaterfallDataSource : ChartDataSource, IMinMaxSource {

        #region Fields

        readonly HashSet<int> subtotals;

        #endregion

        public WaterfallDataSource(IDataReference arguments, IDataReference values, IDataReference colors, IEnumerable<int> subtotals) 
            : base(arguments, new IDataReference[] { values }) {

            ColorData = colors;
            this.subtotals = new HashSet<int>(subtotals);
        }

        #region IMinMaxSource

        /// <summary>
        /// Walks the values in order and skips any that are not doubles. Ordinary points add to the
        /// running total, subtotal points replace it, and min and max track every total reached.
        /// E.g. values 5, -8, 10 with index 2 a subtotal give totals 5, -3, 10, so the result is
        /// (-3, 10). Returns null when no point is numeric.
        /// </summary>
        public Tuple<double, double> GetMinMax() {
            double value = double.NaN;
            double min = double.NaN;
            double max = double.NaN;
            int size = (int)Values.ValuesCount;
            for (int i = 0; i < size; i++) {
                double doubleValue = GetValue(i);
                if (double.IsNaN(doubleValue)) 
                    continue;
                
                if (subtotals.Contains(i))
                    value = doubleValue;
                else
                    value = double.IsNaN(value) ? doubleValue : value + doubleValue;

                min = double.IsNaN(min) ? value : Math.Min(min, value);
                max = double.IsNaN(max) ? value : Math.Max(max, value);
            }

            if (double.IsNaN(value))
                return null;

            return new Tuple<double, double>(min, max);
        }

        #endregion

        IDataReference Values { get { return ValueData[0]; } }
        double GetValue(int index) {
            object value = Values[index];
            return (value != null) && (value.GetType() == typeof(double)) ? Convert.ToDouble(value) : double.NaN;
        }
    }
}
