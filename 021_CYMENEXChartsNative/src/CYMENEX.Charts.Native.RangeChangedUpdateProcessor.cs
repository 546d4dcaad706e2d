/*
 * Turns a range change into an update of visual point indices only. For argument axes, it also
 * adds a whole-range or visual-range changed action chosen by the sender's interface. As a light
 * processor, it appends no Commit.
 */
using System.Collections.Generic;

namespace CYMENEX.Charts.Native {
    class RangeChangedUpdateProcessor : LightUpdateProcessorBase<RangeChangedUpdateInfo> {
        protected override IList<IUpdateAction> TypedProcess(RangeChangedUpdateInfo updateInfo) {
            List<IUpdateAction> actions = new List<IUpdateAction>();
            actions.Add(new AggregatorUpdateAction(CommonActionType.UpdateVisualPointIndicesOnly));
            if(updateInfo.IsArgumentAxis) {
                // Whole range is tested first, so a sender implementing both interfaces raises
                // only the whole-range action; a sender with neither adds nothing more.
                if(updateInfo.Sender is IWholeAxisRangeData)
                    actions.Add(new AggregatorUpdateAction(CommonActionType.RaiseWholeRangeChanged));
                else if(updateInfo.Sender is IVisualAxisRangeData)
                    actions.Add(new AggregatorUpdateAction(CommonActionType.RaiseVisualRangeChanged));
            }
            return actions;
        }
    }
}
