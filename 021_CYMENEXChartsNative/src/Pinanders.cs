/*
 * Builds default text patterns for indicator points from placeholders plus a format suffix chosen
 * by the series' value scale type. Patterns are composed from virtual parts, so a subclass changes
 * the layout by overriding one part and every composed pattern follows. The legend flag picks both
 * the numeric format and whether the argument part is used.
 */
namespace CYMENEX.Charts.Native
{
    public class IndicatorPointToStringConverter
    {
        const string defaultLegendNumericFormat = ":g6";
        const string defaultNumericFormat = ":0.##";

        readonly ISeries series;
        readonly bool isTextInLegend;

        string DefaultNumericFormat
        {
            get { return isTextInLegend ? defaultLegendNumericFormat : defaultNumericFormat; }
        }

        string DefaultLabelPattern
        {
            get { return DefaultArgumentPart + DefaultValuePart; }
        }

        protected virtual string DefaultArgumentPart { get { return "{A} : "; } }
        protected virtual string DefaultGroupArgumentPart { get { return "{I} : "; } }

        /// <summary>
        /// This is computed on each read from the series, so a later scale change shows up; a null
        /// series throws here because the constructor does not check it.
        /// </summary>
        protected virtual string DefaultValuePart { get { return "{V" + GetDefaultValueFormat() + "}"; } }
        protected virtual string DefaultLegendValuePart { get { return DefaultValuePart; } }

        public string DefaultLegendPattern
        {
            get { return DefaultLegendValuePart; }
        }
        public string DefaultGroupPattern
        {
            get { return DefaultGroupArgumentPart + DefaultValuePart; }
        }

        public IndicatorPointToStringConverter(ISeries series, bool isTextInLegend)
        {
            this.series = series;
            this.isTextInLegend = isTextInLegend;
        }

        /// <summary>
        /// Scales other than DateTime, TimeSpan and Numerical give an empty suffix, so the
        /// placeholder stays unformatted as "{V}".
        /// </summary>
        protected string GetDefaultValueFormat()
        {
            if (series.ValueScaleType == Scale.DateTime)
                return ":d";
            if (series.ValueScaleType == Scale.TimeSpan)
                return ":g";
            if (series.ValueScaleType == Scale.Numerical)
                return DefaultNumericFormat;
            return "";
        }

        /// <summary>
        /// On a numeric scale, a grouped point gives "{I} : {V:0.##}", legend text gives "{V:g6}",
        /// and otherwise the result is "{A} : {V:0.##}".
        /// </summary>
        public string GetDefaultPattern(bool isInGroup)
        {
            if (isInGroup)
                return DefaultGroupPattern;
            return isTextInLegend ? DefaultLegendValuePart : DefaultLabelPattern;
        }
    }
    public class MultiValuesIndicatorPointToStringConverter : IndicatorPointToStringConverter
    {
        protected virtual bool UseMultiValues { get { return true; } }

        /// <summary>
        /// A line break after the argument puts the value beneath it, for example "{A} :
        /// \n{V:0.##}". Legend patterns have no argument part and stay unchanged.
        /// </summary>
        protected override string DefaultArgumentPart { get { return UseMultiValues ? base.DefaultArgumentPart + "\n" : base.DefaultArgumentPart; } }
        protected override string DefaultGroupArgumentPart { get { return UseMultiValues ? base.DefaultGroupArgumentPart + "\n" : base.DefaultGroupArgumentPart; } }

        public MultiValuesIndicatorPointToStringConverter(ISeries series, bool isTextInLegend) : base(series, isTextInLegend)
        { }
    }
}
