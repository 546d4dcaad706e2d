/*
 * Pairs a series with a data point as an update action; both are set once, and the ISeries is also
 * exposed as ISeriesBase through the interface.
 */
namespace CYMENEX.Charts.Native {
    class UpdateSeriesPointAction : ISeriesUpdateAction {
        readonly ISeries series;
        readonly IDataPoint seriesPoint;

        public ISeries Series { get { return series; } }
        public IDataPoint SeriesPoint { get { return seriesPoint; } }

        ISeriesBase ISeriesUpdateAction.Series { get { return Series; } }

        public UpdateSeriesPointAction(ISeries series, IDataPoint seriesPoint) {
            this.series = series;
            this.seriesPoint = seriesPoint;
        }
    }
}
