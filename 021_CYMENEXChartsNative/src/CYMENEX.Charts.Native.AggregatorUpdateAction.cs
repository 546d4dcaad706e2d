/*
 * Wraps one CommonActionType value, set once at construction, as an update action that processors
 * return.
 */
namespace CYMENEX.Charts.Native {
    class AggregatorUpdateAction : IUpdateAction {
        readonly CommonActionType updateType;
        public  CommonActionType UpdateType { get { return updateType; } }

        public AggregatorUpdateAction(CommonActionType updateType) {
            this.updateType = updateType;
        }
    }
}
