/*
 * Binds a point argument to the series' main ArgumentScaleType, which the base uses to choose the
 * exposed form and default text. There is no TimeSpan overload here, so a TimeSpan must go through
 * the object constructor.
 */
using System;

namespace CYMENEX.Charts.Native
{
    public class SeriesPointArgumentXContainer : SeriesPointArgumentContainerBase
    {
        /// <summary>
        /// Read only after the base has checked Series for null.
        /// </summary>
        protected override Scale SeriesArgumentScaleType => Series.ArgumentScaleType;
        public SeriesPointArgumentXContainer(ISeriesPoint seriesPoint) : base(seriesPoint) { }
        public SeriesPointArgumentXContainer(ISeriesPoint seriesPoint, double argument) : base(seriesPoint, argument) { }
        public SeriesPointArgumentXContainer(ISeriesPoint seriesPoint, DateTime argument) : base(seriesPoint, argument) { }
        public SeriesPointArgumentXContainer(ISeriesPoint seriesPoint, string argument) : base(seriesPoint, argument) { }
        public SeriesPointArgumentXContainer(ISeriesPoint seriesPoint, object argument) : base(seriesPoint, argument) { }
    }
}
