/*
 * Accepts any non-null ChartUpdateInfoBase and answers it with one AnimateChart action, after
 * which the inherited Process appends a Commit action.
 */
using System.Collections.Generic;

namespace CYMENEX.Charts.Native {
    class EmptyUpdateProcessor : TypedUpdateProcessor<ChartUpdateInfoBase> {
        protected override IList<IUpdateAction> TypedProcess(ChartUpdateInfoBase updateInfo) {
            List<IUpdateAction> actions = new List<IUpdateAction>();
            actions.Add(new AggregatorUpdateAction(CommonActionType.AnimateChart));
            return actions;
        }
    }
}
