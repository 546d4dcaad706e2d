/*
 * Aggregates rows per series and summary argument, and emits points only after every row has been
 * read. SummarizeRow gathers the value sets of each argument into a BoundData per series.
 * OnDataWereRead then turns each gathered item into points through AddPoints.
 */
using System.Collections.Generic;
namespace CYMENEX.Charts.Native;

public class SummaryChartBindingProcedure : SummaryChartBindingProcedureBase {
    readonly Dictionary<ISeries, BoundData> boundData = [];
    public SummaryChartBindingProcedure(string seriesDataMember, ISeriesFactory seriesTemplate, ISummaryBindingProvider summaryBindingProvider) : base(seriesDataMember, seriesTemplate, summaryBindingProvider) { }
    protected override void SummarizeRow(ISeries series, object argument, DataSourceValuesCore values, RowDataReader dataReader) {
        if(!boundData.ContainsKey(series))
            boundData.Add(series, new BoundData());
        BoundDataItem boundItem;
        // The tooltip hint comes only from the first row of each argument, while values and colour
        // are added for every row. Example: three rows with argument X give one hint, three value
        // sets and three colour additions.
        if(!boundData[series].ContainsArgument(argument)) {
            boundData[series].Add(argument);
            boundItem = boundData[series][argument];
            SummaryBindingHelper.AddToolTipHint(boundItem, DataAdapter, dataReader);
        }
        else
            boundItem = boundData[series][argument];
        boundItem.Values.Add(values);
        SummaryBindingHelper.AddColor(boundItem, DataAdapter, dataReader);
    }
    protected override void OnDataWereRead() {
        foreach(ISeries series in boundData.Keys) {
            BoundData data = boundData[series];
            foreach(BoundDataItem item in data.Items)
                AddPoints(series, item);
        }
    }
}
