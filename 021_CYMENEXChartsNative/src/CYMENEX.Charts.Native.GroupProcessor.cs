/*
 * Composes update processors. A group accepts an update when its own type test passes and at least
 * one child accepts it. It then hands the update to the first accepting child in array order and
 * returns only that child's actions. The two-parameter group also requires the sender to be of
 * type S. TypedUpdateProcessor<T, S> lets a subclass receive the sender already cast to S.
 */
using System.Collections.Generic;

namespace CYMENEX.Charts.Native {
    class GroupProcessor<T, S> : GroupProcessor<T> where T : ChartUpdateInfoBase {        
        public GroupProcessor(params IUpdateProcessor[] children) : base(children) {}

        protected override bool CanProcess(ChartUpdateInfoBase updateInfo) {
            // The null check comes first so that reading Sender cannot throw; a null update gives
            // false.
            return updateInfo != null && updateInfo.Sender is S && base.CanProcess(updateInfo);
        }
    }
    class GroupProcessor<T> : TypedUpdateProcessor<T> where T : ChartUpdateInfoBase {
        readonly IUpdateProcessor[] children;

        public GroupProcessor(params IUpdateProcessor[] children) {
            this.children = children;
        }

        protected override bool CanProcess(ChartUpdateInfoBase updateInfo) {
            // Children are asked only after the base type check passes; an empty children array
            // always gives false.
            if(base.CanProcess(updateInfo))
                foreach(IUpdateProcessor processor in children)
                    if(processor.CanProcess(updateInfo))
                        return true;
            return false;
        }
        /// <summary>
        /// Collection children are judged together: the result is true when some collection child
        /// reports inserts and some child, possibly another, reports removes. For example, child A
        /// with only inserts and child B with only removes gives true. Any other child that forces
        /// an update returns true at once.
        /// </summary>
        protected override bool ShouldForceUpdate() {
            bool hasInsert = false;
            bool hasRemove = false;
            foreach(IUpdateProcessor processor in children) {
                ICollectionUpdateProcessor collectionUpdateProcessor = processor as ICollectionUpdateProcessor;
                if(collectionUpdateProcessor != null) {
                    hasInsert |= collectionUpdateProcessor.HasInsertUpdates;
                    hasRemove |= collectionUpdateProcessor.HasRemoveUpdates;
                    if(hasInsert && hasRemove)
                        break;
                }
                else if(processor.ShouldForceUpdate())
                    return true;
            }
            return hasInsert && hasRemove;
        }
        /// <summary>
        /// Process is overridden below and never calls this, so the group yields no actions of its
        /// own.
        /// </summary>
        protected override IList<IUpdateAction> TypedProcess(T updateInfo) {
            return new List<IUpdateAction>();
        }
        /// <summary>
        /// Unlike the base Process, this adds no Commit itself: the chosen child's list is returned
        /// as is, and if no child accepts, the result is an empty list.
        /// </summary>
        protected override IList<IUpdateAction> Process(ChartUpdateInfoBase updateInfo) {
            List<IUpdateAction> actions = new List<IUpdateAction>();
            foreach(IUpdateProcessor child in children)
                if(child.CanProcess(updateInfo))
                    return child.Process(updateInfo);
            return actions;
        }
    }

    abstract class TypedUpdateProcessor<T, S> : TypedUpdateProcessor<T> where T : ChartUpdateInfoBase {
        protected abstract IList<IUpdateAction> TypedProcess(T updateInfo, S sender);
        protected override bool CanProcess(ChartUpdateInfoBase updateInfo) {
            return base.CanProcess(updateInfo) && updateInfo.Sender is S;
        }
        protected override IList<IUpdateAction> TypedProcess(T updateInfo) {
            // The cast throws if Sender is of a type other than S, so callers must check
            // CanProcess first; the base Process checks only for T.
            return TypedProcess(updateInfo, (S)updateInfo.Sender);
        }
    }
}
