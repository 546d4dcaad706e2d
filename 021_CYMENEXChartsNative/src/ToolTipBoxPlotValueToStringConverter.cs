/*
 * Builds box plot tooltip patterns that list six statistics, each written as a label followed by
 * its placeholder with the same value format. Ungrouped points reuse the grouped pattern, and the
 * crosshair legend shows only the median placeholder.
 */
using System.Text;

namespace CYMENEX.Charts.Native
{
    public class ToolTipBoxPlotValueToStringConverter : ToolTipPointDataToStringConverter
    {
        protected override string DefaultValuePattern
        {
            get { return GroupedPointValuePattern; }
        }

        protected override string GroupedPointValuePattern
        {
            get
            {
                // The format is fetched once and appended to every placeholder, so with a format
                // of ":F2" the text starts "\nMin: {BP_MIN:F2}\nQ1: ...". The leading line break
                // puts the first value on a new line after any text before it.
                var valuePattern = GetDefaultValueFormat();

                StringBuilder res = new StringBuilder();
                res.Append("\nMin: {");
                res.Append("BP_MIN");
                res.Append(valuePattern);
                res.Append("}\nQ1: {");
                res.Append("BP_Q1");
                res.Append(valuePattern);
                res.Append("}\nMedian: {");
                res.Append("BP_MDN");
                res.Append(valuePattern);
                res.Append("}\nQ3: {");
                res.Append("BP_Q3");
                res.Append(valuePattern);
                res.Append("}\nMax: {");
                res.Append("BP_MAX");
                res.Append(valuePattern);
                res.Append("}\nMean: {");
                res.Append("BP_AVG");
                res.Append(valuePattern);
                res.Append("}");

                return res.ToString();
            }
        }

        /// <summary>
        /// Only one placeholder is emitted, so the crosshair legend holds a single value per
        /// series.
        /// </summary>
        protected override string DefaultCrosshairLegendPattern
        {
            get
            {
                var valuePattern = GetDefaultValueFormat();

                StringBuilder res = new StringBuilder();
                res.Append("{");
                res.Append("BP_MDN");
                res.Append(valuePattern);
                res.Append("}");
                return res.ToString();
            }
        }

        public ToolTipBoxPlotValueToStringConverter(ISeries series)
            : base(series, false, false, false)
        {
        }
    }
}
