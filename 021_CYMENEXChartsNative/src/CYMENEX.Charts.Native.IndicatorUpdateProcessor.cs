/*
 * Answers every indicator update with one action that combines the UpdateCrosshair and
 * UpdateIndicators flags, followed by the Commit action the base Process appends.
 */
using System.Collections.Generic;

namespace CYMENEX.Charts.Native {
    class IndicatorUpdateProcessor : TypedUpdateProcessor<IndicatorUpdateInfo> {
        protected override IList<IUpdateAction> TypedProcess(IndicatorUpdateInfo updateInfo) {
            List<IUpdateAction> actions = new List<IUpdateAction>();
            actions.Add(new AggregatorUpdateAction(CommonActionType.UpdateCrosshair | CommonActionType.UpdateIndicators));
            return actions;
        }
    }
}
