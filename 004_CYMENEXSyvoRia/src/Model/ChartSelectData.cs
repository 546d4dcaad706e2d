/*
 * Plain data holders for a chart's select-data settings: the chart and its reference string, plus
 * an extended form that records whether data in hidden rows and columns is shown. The constructors
 * only copy their arguments, and every property stays settable afterwards.
 */
namespace CYMENEX.SyvoRia.Model
{
    #region ChartSelectDataInfo
    public class ChartSelectDataInfo : IChartSelectDataInfo
    {
        public ChartSelectDataInfo(IChartBase chart, string reference)
        {
            Chart = chart;
            Reference = reference;
        }
        public IChartBase Chart { get; set; }
        public string Reference { get; set; }
    }
    #endregion

    #region ChartSelectDataInfoEx
    public class ChartSelectDataInfoEx : ChartSelectDataInfo, IChartSelectDataInfoEx
    {
        public ChartSelectDataInfoEx(IChartBase chart, string reference, bool showDataInHiddenRowsColumns) : base(chart, reference)
        {
            ShowDataInHiddenRowsColumns = showDataInHiddenRowsColumns;
        }
        public bool ShowDataInHiddenRowsColumns { get; set; }
    }
    #endregion
}
