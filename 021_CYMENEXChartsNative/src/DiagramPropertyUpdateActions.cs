/*
 * Two processors react to a change that carries old and new axis values: one is sent by a series
 * view and one by a diagram. When the axis reference changes, they queue RemoveSeriesGroup actions
 * for the affected axes. Both always append crosshair, measure-units and animation flags.
 */
using System.Collections.Generic;

namespace CYMENEX.Charts.Native {
    class XYSeriesViewPropertyUpdateProcessor : TypedUpdateProcessor<PropertyUpdateInfo<IAxisData>, ISeriesView> {
        /// <summary>
        /// Returns false for a null axis or a missing scale type map, so null old or new values are
        /// skipped.
        /// </summary>
        bool IsQualitativeScaleType(IAxisData axis) {
            return axis != null && axis.AxisScaleTypeMap != null && axis.AxisScaleTypeMap.ScaleType == ActualScaleTypeCore.Qualitative;
        }
        protected override IList<IUpdateAction> TypedProcess(PropertyUpdateInfo<IAxisData> updateInfo, ISeriesView sender) {
            var list = new List<IUpdateAction>();
            // Both values are interface references, so this compares identity, not content.
            if(updateInfo.OldValue != updateInfo.NewValue) {
                list.Add(new UpdateSeriesAction(sender.Owner, SeriesActionType.RemoveRefinedSeriesFromGroup));
                if(IsQualitativeScaleType(updateInfo.OldValue))
                    list.Add(new UpdateAxisAction(updateInfo.OldValue, AxisActionType.RemoveSeriesGroup));
                if(IsQualitativeScaleType(updateInfo.NewValue))
                    list.Add(new UpdateAxisAction(updateInfo.NewValue, AxisActionType.RemoveSeriesGroup));
            }
            if(updateInfo.Name == "Pane") { 
                // This may repeat the action queued above for the same series, and the aggregator
                // merges the two.
                list.Add(new UpdateSeriesAction(sender.Owner, SeriesActionType.RemoveRefinedSeriesFromGroup));
            }
            list.Add(new AggregatorUpdateAction(CommonActionType.UpdateCrosshair | CommonActionType.UpdateMeasureUnits | CommonActionType.AnimateChart));
            return list;
        }
    }
    class DiagramPropertyUpdateProcessor : TypedUpdateProcessor<PropertyUpdateInfo<IAxisData>, IDiagram> {
        bool IsQualitativeScaleType(IAxisData axis) {
            return axis != null && axis.AxisScaleTypeMap != null && axis.AxisScaleTypeMap.ScaleType == ActualScaleTypeCore.Qualitative;
        }
        protected override IList<IUpdateAction> TypedProcess(PropertyUpdateInfo<IAxisData> updateInfo, IDiagram sender) {
            var list = new List<IUpdateAction>();
            if(updateInfo.OldValue != updateInfo.NewValue) {
                // The old axis is queued whatever its scale type; only the new axis is checked for
                // being qualitative.
                list.Add(new UpdateAxisAction(updateInfo.OldValue, AxisActionType.RemoveSeriesGroup));
                if(IsQualitativeScaleType(updateInfo.NewValue))
                    list.Add(new UpdateAxisAction(updateInfo.NewValue, AxisActionType.RemoveSeriesGroup));
            } else if(updateInfo.Name == "DefaultPane") {
                list.Add(new AggregatorUpdateAction(CommonActionType.UpdateSeriesGroupsInteractionKeys));
            }
            list.Add(new AggregatorUpdateAction(CommonActionType.UpdateCrosshair | CommonActionType.UpdateMeasureUnits | CommonActionType.AnimateChart));
            return list;
        }
    }
}
