/*
 * Binds a point argument to the series' ArgumentScaleType2, the second argument scale, instead of
 * the main one. Otherwise it behaves like the X container, and a TimeSpan argument goes through
 * the object constructor.
 */
using System;

namespace CYMENEX.Charts.Native
{
    public class SeriesPointArgumentYContainer : SeriesPointArgumentContainerBase
    {
        /// <summary>
        /// Read only after the base has checked Series for null.
        /// </summary>
        protected override Scale SeriesArgumentScaleType => Series.ArgumentScaleType2;
        public SeriesPointArgumentYContainer(ISeriesPoint seriesPoint) : base(seriesPoint) { }
        public SeriesPointArgumentYContainer(ISeriesPoint seriesPoint, double argument) : base(seriesPoint, argument) { }
        public SeriesPointArgumentYContainer(ISeriesPoint seriesPoint, DateTime argument) : base(seriesPoint, argument) { }
        public SeriesPointArgumentYContainer(ISeriesPoint seriesPoint, string argument) : base(seriesPoint, argument) { }
        public SeriesPointArgumentYContainer(ISeriesPoint seriesPoint, object argument) : base(seriesPoint, argument) { }
    }
}
