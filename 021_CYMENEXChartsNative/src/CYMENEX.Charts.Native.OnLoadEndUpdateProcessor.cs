/*
 * Handles the end of loading. It clears the repository's active refined series and emits one
 * combined action carrying crosshair, range, index, scale, loading, indicator and animation flags.
 * It then adds axis and interaction actions for each series group on an argument axis. The base
 * Process appends a Commit at the end.
 */
using System.Collections.Generic;

namespace CYMENEX.Charts.Native {
    class OnLoadEndUpdateProcessor : TypedUpdateProcessor<OnLoadEndUpdateInfo> {
        readonly SeriesController controller;

        public OnLoadEndUpdateProcessor(SeriesController controller) {
            this.controller = controller;
        }
        protected override IList<IUpdateAction> TypedProcess(OnLoadEndUpdateInfo updateInfo) {
            List<IUpdateAction> actions = new List<IUpdateAction>();
            // Clearing is a side effect done during processing, before any action is built, rather
            // than a returned action.
            controller.SeriesRepository.ClearActiveRefinedSeries();
            actions.Add(
                new AggregatorUpdateAction(CommonActionType.UpdateCrosshair | CommonActionType.DeserializeRange |
                CommonActionType.UpdatePointsIndices | CommonActionType.RecalculateArgumentScale |
                CommonActionType.EndLoading | CommonActionType.UpdateIndicators | CommonActionType.AnimateChart)
            );
            // Each non-null group on an argument axis adds two actions, even when groups share an
            // axis; for example, two groups on one argument axis give four actions. Groups with no
            // axis or a non-argument axis add nothing.
            foreach(RefinedSeriesGroup group in controller.SeriesRepository.GroupController.RefinedSeriesGroups.Values) {
                if(group == null)
                    continue;
                IAxisData axis = group.GroupKey.AxisData;
                if(axis == null || !axis.IsArgumentAxis)
                    continue;
                actions.Add(new UpdateAxisAction(axis, AxisActionType.UpdatePointsAggregation));
                actions.Add(new AggregatorUpdateAction(CommonActionType.UpdateSeriesGroupsInteraction | CommonActionType.UpdateCrosshair));
            }
            return actions;
        }
    }
}
