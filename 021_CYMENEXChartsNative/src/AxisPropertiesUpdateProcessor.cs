/*
 * Turns a change to a named axis property into update actions: UpdateAxisAction entries tied to
 * this axis and AggregatorUpdateAction flags for the whole chart. Workday and work-time settings
 * act differently on the argument axis and on a value axis. The argument axis refilters and
 * reaggregates its points. A value axis reacts only in continuous date-time scale mode. Any
 * non-empty result gets a measure-units update appended, and an unrecognized name, or a branch
 * whose conditions fail, returns an empty list.
 */
using System.Collections.Generic;

namespace CYMENEX.Charts.Native {
    class AxisPropertiesUpdateProcessor : TypedUpdateProcessor<PropertyUpdateInfo, IAxisData> {
        protected override IList<IUpdateAction> TypedProcess(PropertyUpdateInfo updateInfo, IAxisData axis) {
            string propertyName = updateInfo.Name;
            var list = new List<IUpdateAction>();
            if(propertyName == "QualitativeScaleComparer") {
                list.Add(new UpdateAxisAction(axis, AxisActionType.UpdateSeriesGroup));
                list.Add(new AggregatorUpdateAction(CommonActionType.UpdateCrosshair));
            } else if(propertyName == "GridAlignment")
                list.Add(new AggregatorUpdateAction(CommonActionType.UpdateCrosshair));
            else if(propertyName == "WorkdaysOnly" || propertyName == "Workdays" || propertyName == "Holidays" || propertyName == "ExactWorkdays" ||
            propertyName == "WorkTimeOnly" || propertyName == "WorkTimeRules" || propertyName == "Weekdays" || propertyName == "IsActive" ||
            propertyName == "Date" || propertyName == "WorkIntervals" || propertyName == "StartHour" || propertyName == "StartMinute" ||
            propertyName == "StartSecond" || propertyName == "EndHour" || propertyName == "EndMinute" || propertyName == "EndSecond") {
                // One action carries both the points-filter and points-aggregation flags combined,
                // so the aggregator sees a single axis update for them.
                if(axis.IsArgumentAxis) {
                    list.Add(new UpdateAxisAction(axis, AxisActionType.UpdatePointsFilter | AxisActionType.UpdatePointsAggregation));
                    list.Add(new AggregatorUpdateAction(CommonActionType.UpdateSeriesGroupsInteraction | CommonActionType.UpdateCrosshair | CommonActionType.UpdateIndicators));
                } else {
                    // A value axis reacts only when its date-time scale is continuous; in any
                    // other mode the list stays empty, so no measure-units update is added either.
                    if(axis.DateTimeScaleOptions.ScaleMode == ScaleModeNative.Continuous) {
                        list.Add(new UpdateAxisAction(axis, AxisActionType.UpdateSeriesGroup));
                        list.Add(new AggregatorUpdateAction(CommonActionType.UpdateCrosshair));
                    }
                }
            } else if(propertyName == "MeasureUnit" || propertyName == "MeasureUnitMultiplier" || propertyName == "AutoMeasureUnit" || propertyName == "AutomaticMeasureUnitsCalculator" ||
           propertyName == "CustomMeasureUnit" || propertyName == "DateTimeMeasureUnit" || propertyName == "ActualDateTimeMeasureUnit" || propertyName == "NumericScaleOptions" ||
           propertyName == "DateTimeScaleOptions" || propertyName == "TimeSpanScaleOptions" || propertyName == "GridAlignment" || propertyName == "AggregateFunction" ||
           propertyName == "CustomAggregateFunction" || propertyName == "ScaleMode" || propertyName == "ProcessMissingPoints" || propertyName == "DataAggregation" ||
           propertyName == "IntervalOptions" || propertyName == "UnderflowValue" || propertyName == "OverflowValue" || propertyName == "Width" || propertyName == "Count") {
                // Only the argument axis reaggregates points, but a value axis still gets the
                // chart-wide flags below. GridAlignment also appears in this list, yet the earlier
                // branch matches it first, so it never reaches here.
                if(axis.IsArgumentAxis)
                    list.Add(new UpdateAxisAction(axis, AxisActionType.UpdatePointsAggregation));
                list.Add(new AggregatorUpdateAction(CommonActionType.UpdateSeriesGroupsInteraction | CommonActionType.UpdateCrosshair | CommonActionType.UpdateIndicators));
            } else if(propertyName == "SkipRangesWithoutPoints") {
                // On a value axis this property yields no actions at all.
                if(axis.IsArgumentAxis) {
                    list.Add(new UpdateAxisAction(axis, AxisActionType.UpdateSeriesGroup));
                    list.Add(new AggregatorUpdateAction(CommonActionType.UpdateSeriesGroupsInteraction | CommonActionType.UpdateCrosshair | CommonActionType.UpdateIndicators));
                }
            }
            // This is appended last and only when some other action exists, so an unrelated
            // property name still yields an empty list.
            if(list.Count > 0)
                list.Add(new AggregatorUpdateAction(CommonActionType.UpdateMeasureUnits));
            return list;
        }
    }
}
