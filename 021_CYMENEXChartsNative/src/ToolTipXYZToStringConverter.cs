/*
 * Builds the default tooltip argument pattern for series with two arguments, formatting the X
 * placeholder from the X axis data and the Y placeholder from the Z axis data. Numeric values
 * default to two fixed decimals.
 */
namespace CYMENEX.Charts.Native
{
    public class ToolTipXYZToStringConverter : ToolTipValueToStringConverter
    {
        protected override string DefaultArgumentPattern
        {
            get
            {
                return "{X" + GetDefaultArgumentXFormat() + "} {Y" + GetDefaultArgumentYFormat() + "}";
            }
        }

        protected override string DefaultNumericFormat { get { return ":F02"; } }

        public ToolTipXYZToStringConverter(ISeries series) : base(series)
        {
        }

        string GetDefaultArgumentXFormat()
        {
            IXYSeriesView view = Series.SeriesView as IXYSeriesView;
            return GetDefaultArgumentFormat(view?.AxisXData, Series.ArgumentScaleType);
        }

        string GetDefaultArgumentYFormat()
        {
            IXYSeriesView view = Series.SeriesView as IXYSeriesView;
            return GetDefaultArgumentFormat(view?.AxisZData,
                Series.ArgumentScaleType2);
        }

        /// <summary>
        /// Axis-specific formats apply only to DateTime and TimeSpan scales, and only when the axis
        /// data and its label exist. A view that isn't an IXYSeriesView yields null axis data and
        /// falls back to GetDefaultFormat.
        /// </summary>
        string GetDefaultArgumentFormat(IAxisData axisData, Scale scale)
        {
            if (axisData != null && axisData.Label != null)
            {
                if (scale == Scale.DateTime) return ":" + GetFormatString(GetActualMeasureUnit(axisData.DateTimeScaleOptions));
                if (scale == Scale.TimeSpan) return ":" + PatternUtils.GetTimeSpanFormat();
            }
            return GetDefaultFormat(scale);
        }
    }
}
