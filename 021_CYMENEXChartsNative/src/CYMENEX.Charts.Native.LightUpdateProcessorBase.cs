using System.Collections.Generic;

namespace CYMENEX.Charts.Native {
    // A base class for a 'light' update processor has no connections with the chart's ui and a worker thread
    /// <summary>
    /// A base class for a 'light' update processor has no connections with the chart's ui and a worker thread.
    /// </summary>
    /// <typeparam name="T">A chart update information datatype that should be processed.</typeparam>
    abstract class LightUpdateProcessorBase<T> : TypedUpdateProcessor<T> where T : LightUpdateInfoBase {
        /// <summary>
        /// Unlike the base, no Commit is appended, so a light update can yield an empty list.
        /// </summary>
        protected override IList<IUpdateAction> Process(ChartUpdateInfoBase updateInfo) {
            List<IUpdateAction> actions = new List<IUpdateAction>();
            if(updateInfo is T)
                actions.AddRange(TypedProcess((T)updateInfo));
            return actions;
        }
    }
}
