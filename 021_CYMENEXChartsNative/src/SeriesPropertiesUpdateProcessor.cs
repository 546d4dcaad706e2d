/*
 * Maps a change to a named series property onto a series action, chart-wide aggregator flags, or
 * both. Most branches queue RemoveRefinedSeriesFromGroup for the sender, together with flags that
 * decide what else is refreshed. Unrecognized names return an empty list.
 */
using System.Collections.Generic;

namespace CYMENEX.Charts.Native {
    class SeriesPropertiesUpdateProcessor : TypedUpdateProcessor<PropertyUpdateInfo, ISeriesBase> { 
        protected override IList<IUpdateAction> TypedProcess(PropertyUpdateInfo updateInfo, ISeriesBase sender) {
            var list = new List<IUpdateAction>();
            // Properties tied to grouping drop the series from its group and refresh the crosshair
            // and animation.
            if(updateInfo.Name == "StackedGroup" || updateInfo.Name == "ValueScaleType" || updateInfo.Name == "ValueOptions") {
                list.Add(new UpdateSeriesAction(sender, SeriesActionType.RemoveRefinedSeriesFromGroup));
                list.Add(new AggregatorUpdateAction(CommonActionType.UpdateCrosshair | CommonActionType.AnimateChart));
            }
            else if(updateInfo.Name == "SeriesPointKey") {
                // Both series flags travel in one action, and no crosshair update is requested
                // here.
                list.Add(new UpdateSeriesAction(sender, SeriesActionType.RemoveRefinedSeriesFromGroup | SeriesActionType.UpdateSeriesPointKey));
                list.Add(new AggregatorUpdateAction(CommonActionType.AnimateChart));
            }
            else if(updateInfo.Name == "CrosshairEnabled")
                list.Add(new AggregatorUpdateAction(CommonActionType.UpdateCrosshair));
            else if(updateInfo.Name == "SortingMode") {
                // The aggregator action comes first in the list, but the aggregator keeps its
                // flags apart from the groups, so the order within the list does not change the
                // outcome.
                list.Add(new AggregatorUpdateAction(CommonActionType.UpdateCrosshair | CommonActionType.AnimateChart));
                list.Add(new UpdateSeriesAction(sender,SeriesActionType.RemoveRefinedSeriesFromGroup | SeriesActionType.UpdateSeriesPointMode));
            }
            else if(updateInfo.Name == "ArgumentScaleType") {
                list.Add(new AggregatorUpdateAction(CommonActionType.UpdateCrosshair | CommonActionType.UpdateIndicators | CommonActionType.AnimateChart));
                // Also requests UpdateAutoScale alongside regrouping, and indicators are refreshed
                // as well.
                list.Add(new UpdateSeriesAction(sender, SeriesActionType.UpdateAutoScale | SeriesActionType.RemoveRefinedSeriesFromGroup));
            } else if(updateInfo.Name == "PointsFilterOptions") {
                list.Add(new AggregatorUpdateAction(CommonActionType.UpdateCrosshair | CommonActionType.AnimateChart));
                list.Add(new UpdateSeriesAction(sender, SeriesActionType.UpdatePointsFilter));
            } else if(updateInfo.Name == "Points") {
                // Replacing the points requests the widest set: interaction, crosshair, measure
                // units, indicators and animation, plus autoscale, regrouping and refined data for
                // the series.
                list.Add(new AggregatorUpdateAction(CommonActionType.UpdateSeriesGroupsInteraction | CommonActionType.UpdateCrosshair |
                    CommonActionType.UpdateMeasureUnits | CommonActionType.UpdateIndicators | CommonActionType.AnimateChart));
                list.Add(new UpdateSeriesAction(sender,
                    SeriesActionType.UpdateAutoScale | SeriesActionType.RemoveRefinedSeriesFromGroup | SeriesActionType.UpdateRefinedSeriesData));
            } 
            else if(updateInfo.Name == "CheckedInLegend" || updateInfo.Name == "Visible") {
                // Visibility changes touch only chart-wide state. No series action is queued, so
                // no group is created for the series.
                list.Add(new AggregatorUpdateAction(CommonActionType.UpdateSeriesGroupsInteraction | CommonActionType.UpdateCrosshair | CommonActionType.UpdateIndicators));
            }
            else if(updateInfo.Name == "View" || updateInfo.Name == "Pane") {
                list.Add(new AggregatorUpdateAction(CommonActionType.UpdateCrosshair | CommonActionType.AnimateChart));
                list.Add(new UpdateSeriesAction(sender, SeriesActionType.RemoveRefinedSeriesFromGroup));
            } else if(updateInfo.Name == "AggregateFunction" || updateInfo.Name == "CustomAggregateFunction") {
                // Aggregation changes update the series interaction instead of regrouping it.
                list.Add(new UpdateSeriesAction(sender, SeriesActionType.UpdateInteraction));
                list.Add(new AggregatorUpdateAction(CommonActionType.UpdateSeriesGroupsInteraction | CommonActionType.UpdateCrosshair | CommonActionType.AnimateChart));
            }
            return list;
        }
    }
}
