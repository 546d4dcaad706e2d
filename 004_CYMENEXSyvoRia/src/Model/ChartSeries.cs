/*
 * Each accessor writes one data reference into one slot of a series: its values, arguments, bubble
 * sizes or data-label range. Callers choose the slot by choosing the accessor instead of branching
 * on it. The values and arguments accessors set the slot on any series. The bubble-size and
 * label-range accessors first check the series' concrete type, so a series of another type is left
 * unchanged without any error.
 */
using CYMENEX.Office;
namespace CYMENEX.SyvoRia.Model
{
    #region ChartSeriesValuesAccessor
    public class ChartSeriesValuesAccessor : IChartSeriesReferenceAccessor
    {
        #region IChartSeriesReferenceAccessor Members
        public void SetReference(ISeries series, IDataReference value)
        {
            series.Values = value;
        }
        #endregion
    }
    #endregion

    #region ChartSeriesArgumentsAccessor
    public class ChartSeriesArgumentsAccessor : IChartSeriesReferenceAccessor
    {
        #region IChartSeriesReferenceAccessor Members
        public void SetReference(ISeries series, IDataReference value)
        {
            series.Arguments = value;
        }
        #endregion
    }
    #endregion

    #region ChartSeriesBubbleSizeAccessor
    public class ChartSeriesBubbleSizeAccessor : IChartSeriesReferenceAccessor
    {
        #region IChartSeriesReferenceAccessor Members
        public void SetReference(ISeries series, IDataReference value)
        {
            // A series that is not a BubbleSeries is skipped rather than rejected.
            BubbleSeries bubbleSeries = series as BubbleSeries;
            if (bubbleSeries != null)
                bubbleSeries.BubbleSize = value;
        }
        #endregion
    }
    #endregion

    #region ChartSeriesDataLabelsRangeAccessor
    public class ChartSeriesDataLabelsRangeAccessor : IChartSeriesReferenceAccessor
    {
        #region IChartSeriesReferenceAccessor Members
        public void SetReference(ISeries series, IDataReference value)
        {
            SeriesWithDataLabelsAndPoints seriesWithLabels = series as SeriesWithDataLabelsAndPoints;
            if (seriesWithLabels != null)
                seriesWithLabels.DataLabelsRange = value;
        }
        #endregion
    }
    #endregion
}
