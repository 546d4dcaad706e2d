/*
 * Turns a change to a series data adapter's Values property into two series actions, one removing
 * the refined series from its group and one updating point values only; any other property name
 * gives an empty list.
 */
using System.Collections.Generic;

namespace CYMENEX.Charts.Native {
    class DataAdapterUpdateProcessor : TypedUpdateProcessor<SeriesDataAdapterPropertyUpdateInfo> {
        protected override IList<IUpdateAction> TypedProcess(SeriesDataAdapterPropertyUpdateInfo updateInfo) {
            var list = new List<IUpdateAction>();
            ISeries series = updateInfo.Series;
            if(updateInfo.Name == "Values") {
                // Both actions target the same series, so the aggregator merges the second one's
                // flags into the first.
                list.Add(new UpdateSeriesAction(series, SeriesActionType.RemoveRefinedSeriesFromGroup));
                list.Add(new UpdateSeriesAction(series, SeriesActionType.UpdatePointsValuesOnly));
            }
            return list;
        }
    }
}
