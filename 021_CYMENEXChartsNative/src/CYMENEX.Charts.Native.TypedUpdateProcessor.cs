using System.Collections.Generic;

namespace CYMENEX.Charts.Native {
    // A base class for an update processor which handles updates of a certain type
    /// <summary>
    /// A base class for an update processor which handles updates of a certain type.
    /// </summary>
    /// <typeparam name="T">A chart update information datatype that should be processed.</typeparam>
    abstract class TypedUpdateProcessor<T> : IUpdateProcessor where T : ChartUpdateInfoBase {
        /// <summary>
        /// Receives only a T; the base Process checks the type and does the cast.
        /// </summary>
        protected abstract IList<IUpdateAction> TypedProcess(T updateInfo);
        /// <summary>
        /// Null never passes, since "is T" is false for null.
        /// </summary>
        protected virtual bool CanProcess(ChartUpdateInfoBase updateInfo) {
            return updateInfo != null && updateInfo is T;
        }
        protected virtual bool ShouldForceUpdate() {
            return false;
        }
        protected virtual IList<IUpdateAction> Process(ChartUpdateInfoBase updateInfo) {
            List<IUpdateAction> actions = new List<IUpdateAction>();
            if(updateInfo is T)
                actions.AddRange(TypedProcess((T)updateInfo));
            // Commit is appended even when updateInfo is not a T, so this result is never empty.
            actions.Add(new AggregatorUpdateAction(CommonActionType.Commit));
            return actions;
        }
        IList<IUpdateAction> IUpdateProcessor.Process(ChartUpdateInfoBase updateInfo) {
            return Process(updateInfo);
        }
        bool IUpdateProcessor.CanProcess(ChartUpdateInfoBase updateInfo) {
            return CanProcess(updateInfo);
        }
        bool IUpdateProcessor.ShouldForceUpdate() {
            return ShouldForceUpdate();
        }
    }
}
