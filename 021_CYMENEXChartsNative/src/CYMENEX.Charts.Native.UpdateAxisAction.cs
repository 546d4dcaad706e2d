/*
 * Defines axis-targeted update actions that share a base holding the axis. UpdateAxisAction
 * carries AxisActionType flags that can be widened after creation. UpdateGroupAction carries a
 * CollectionActionType set once.
 */
namespace CYMENEX.Charts.Native {
    abstract class UpdateAxisActionBase : IUpdateAction {
        readonly IAxisData axis;

        public IAxisData Axis { get { return axis; } }

        public UpdateAxisActionBase(IAxisData axis) {
            this.axis = axis;
        }
    }

    class UpdateAxisAction : UpdateAxisActionBase {
        AxisActionType updateType;

        public AxisActionType UpdateType { get { return updateType; } }

        public UpdateAxisAction(IAxisData axis, AxisActionType updateType) : base(axis) {
            this.updateType = updateType;
        }

        /// <summary>
        /// Flags only accumulate; adding a flag already present, such as UpdatePointsAggregation,
        /// leaves the value unchanged.
        /// </summary>
        public void AddActionType(AxisActionType updateType) {
            this.updateType |= updateType;
        }
    }
    class UpdateGroupAction : UpdateAxisActionBase {
        readonly CollectionActionType updateType;

        public CollectionActionType UpdateType { get { return updateType; } }

        public UpdateGroupAction(IAxisData axis, CollectionActionType updateType) : base(axis) {
            this.updateType = updateType;
        }
    }
}
