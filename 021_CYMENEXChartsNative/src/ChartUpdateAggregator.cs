/*
 * Merges a stream of chart update actions into per-sender groups plus one chart-wide flag mask.
 * AddRange ORs each AggregatorUpdateAction into the mask and offers every other action to the
 * existing groups in order. The first group that accepts it, or cancels it against a pending
 * insert, ends the search; if none does, a new series or axis group is created for it. Groups
 * merge flags into an action they already hold, drop point updates that a later action supersedes,
 * or clear themselves on a collection clean. Groups that clear themselves are only marked during a
 * batch and are taken out when AddRange finishes.
 */
using CYMENEX.Data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CYMENEX.Charts.Native {
    /// <summary>
    /// Each helper tests one flag by AND-ing it with the mask and comparing with zero; if the flag
    /// spans several bits, any one of them being set is enough for true.
    /// </summary>
    static class ActionTypeHelper {
        public static bool ShouldRecalculateArgumentScale(CommonActionType updateType) {
            return (updateType & CommonActionType.UpdateArgumentScale) > 0;
        }
        public static bool ShouldUpdatePointsIndices(CommonActionType updateType) {
            return (updateType & CommonActionType.UpdatePointsIndices) > 0;
        }
        public static bool ShouldUpdateSeriesGroupsInteraction(CommonActionType updateType) {
            return (updateType & CommonActionType.UpdateSeriesGroupsInteraction) > 0;
        }
        public static bool ShouldUpdateCrosshair(CommonActionType updateType) {
            return (updateType & CommonActionType.UpdateCrosshair) > 0;
        }
        public static bool ShouldDeserializeRange(CommonActionType updateType) {
            return (updateType & CommonActionType.DeserializeRange) > 0;
        }
        public static bool ShouldUpdateMeasureUnits(CommonActionType updateType) {
            return (updateType & CommonActionType.UpdateMeasureUnits) > 0;
        }
        public static bool ShouldResetSelectedItems(CommonActionType updateType) {
            return (updateType & CommonActionType.ResetSelectedItems) > 0;
        }
        public static bool ShouldCommit(CommonActionType updateType) {
            return (updateType & CommonActionType.Commit) > 0;
        }
        public static bool EndLoading(CommonActionType updateType) {
            return (updateType & CommonActionType.EndLoading) > 0;
        }
        public static bool ShouldRaiseWholeRangeChanged(CommonActionType updateType) {
            return (updateType & CommonActionType.RaiseWholeRangeChanged) > 0;
        }
        public static bool ShouldRaiseVisualRangeChanged(CommonActionType updateType) {
            return (updateType & CommonActionType.RaiseVisualRangeChanged) > 0;
        }
        public static bool ShouldUpdateVisualPointIndicesOnly(CommonActionType updateType) {
            return (updateType & CommonActionType.UpdateVisualPointIndicesOnly) > 0;
        }
        public static bool ShouldUpdateSeriesGroupsInteractionKeys(CommonActionType updateType) {
            return (updateType & CommonActionType.UpdateSeriesGroupsInteractionKeys) > 0;
        }
        public static bool ShouldUpdateIndicators(CommonActionType updateType) {
            return (updateType & CommonActionType.UpdateIndicators) > 0;
        }
        public static bool ShouldAnimateChart(CommonActionType updateType) {
            return (updateType & CommonActionType.AnimateChart) > 0;
        }

        public static bool ShouldUpdateAutoScale(SeriesActionType updateType) {
            return (updateType & SeriesActionType.UpdateAutoScale) > 0;
        }
        public static bool ShouldUpdateInteraction(SeriesActionType updateType) {
            return (updateType & SeriesActionType.UpdateInteraction) > 0;
        }
        public static bool ShouldRemoveRefinedSeriesFromGroup(SeriesActionType updateType) {
            return (updateType & SeriesActionType.RemoveRefinedSeriesFromGroup) > 0;
        }
        public static bool ShouldUpdateRefinedSeriesData(SeriesActionType updateType) {
            return (updateType & SeriesActionType.UpdateRefinedSeriesData) > 0;
        }
        public static bool ShouldUpdateSeriesPointKey(SeriesActionType updateType) {
            return (updateType & SeriesActionType.UpdateSeriesPointKey) > 0;
        }
        public static bool ShouldUpdateSeriesPointMode(SeriesActionType updateType) {
            return (updateType & SeriesActionType.UpdateSeriesPointMode) > 0;
        }
        public static bool ShouldUpdatePointsFilter(SeriesActionType updateType) {
            return (updateType & SeriesActionType.UpdatePointsFilter) > 0;
        }
        public static bool ShouldUpdatePointValuesOnly(SeriesActionType updateType) {
            return (updateType & SeriesActionType.UpdatePointsValuesOnly) > 0;
        }

        public static bool ShouldUpdateScaleMap(AxisActionType updateType) {
            return (updateType & AxisActionType.UpdateScaleMap) > 0;
        }
        public static bool ShouldRemoveSeriesGroup(AxisActionType updateType) {
            return (updateType & AxisActionType.RemoveSeriesGroup) > 0;
        }
        public static bool ShouldUpdateSeriesGroup(AxisActionType updateType) {
            return (updateType & AxisActionType.UpdateSeriesGroup) > 0;
        }
        public static bool ShouldUpdatePointsFilter(AxisActionType updateType) {
            return (updateType & AxisActionType.UpdatePointsFilter) > 0;
        }
        public static bool ShouldUpdatePointsAggregation(AxisActionType updateType) {
            return (updateType & AxisActionType.UpdatePointsAggregation) > 0;
        }


        public static bool ShouldInsertInCollection(CollectionActionType updateType) {
            return (updateType & CollectionActionType.Insert) > 0;
        }

        public static bool ShouldRemoveFromCollection(CollectionActionType updateType) {
            return (updateType & CollectionActionType.Remove) > 0;
        }

        public static bool ShouldCleanCollection(CollectionActionType updateType) {
            return (updateType & CollectionActionType.CleanCollection) > 0;
        }
        public static bool ShouldMoveInCollection(CollectionActionType updateType) {
            return (updateType & CollectionActionType.Move) > 0;
        }
        public static bool ShouldSwapInCollection(CollectionActionType updateType) {
            return (updateType & CollectionActionType.Swap) > 0;
        }
    }
    class ChartUpdateAggregator {
        /// <summary>
        /// Outcome of offering an action to a group, which decides whether the aggregator keeps
        /// looking at further groups.
        /// </summary>
        internal enum GroupAction {
            /// <summary>
            /// The group does not take the action, and the aggregator offers it to the next group.
            /// </summary>
            NotCompatibleAction,
            /// <summary>
            /// The group absorbed the action without storing it, either by merging its flags into a
            /// held action or by treating it as a duplicate; the search stops.
            /// </summary>
            CompatibleActionOnlyBySender,
            /// <summary>
            /// TryAdd stores the action in this group, and the search stops.
            /// </summary>
            CompatibleAction,
            /// <summary>
            /// Insert and remove cancelled out, so the action is not stored, and indexes in all
            /// groups must shift down past SeriesIndex.
            /// </summary>
            RefreshGroup,
            /// <summary>
            /// The group emptied itself; it is marked for removal and the action is still offered
            /// to the remaining groups.
            /// </summary>
            RemoveGroup
        }
        /// <summary>
        /// Pairs a GroupAction with the series index that only RefreshGroup uses; the one-argument
        /// constructor sets the index to -1.
        /// </summary>
        internal class GroupInfo {
            public GroupAction GroupAction { get; private set; }
            public int SeriesIndex { get; private set; }
            public GroupInfo(GroupAction action) : this(action, -1) {
            }
            public GroupInfo(GroupAction action, int seriesIndex) {
                GroupAction = action;
                SeriesIndex = seriesIndex;
            }
        }
        /// <summary>
        /// Base for a list of actions sharing one sender; subclasses decide in NeedAddUpdate
        /// whether an incoming action is stored, merged, dropped or refused.
        /// </summary>
        internal abstract class UpdateActionsGroupBase {
            readonly List<IUpdateAction> updates = new List<IUpdateAction>();
            protected abstract GroupInfo NeedAddUpdate(IUpdateAction action);
            public abstract void RefreshAfterRemoveGroup(int seriesIndex);
            /// <summary>
            /// Series actions are tested first, then axis actions, and any other action type throws
            /// NotSupportedException; AddRange diverts AggregatorUpdateAction before it can reach
            /// here.
            /// </summary>
            public static UpdateActionsGroupBase CreateGroup(IUpdateAction action) {
                if(action is ISeriesUpdateAction)
                    return new UpdateSeriesActionsGroup(action);
                if(action is UpdateAxisActionBase)
                    return new UpdateAxisActionsGroup((UpdateAxisActionBase)action);
                throw new NotSupportedException(string.Format("Special group is not exist for {0} action", action.GetType().Name));
            }
            /// <summary>
            /// Only a CompatibleAction outcome stores the action. For every other outcome the list
            /// keeps whatever NeedAddUpdate left, which may already be cleared or may have had
            /// flags merged in.
            /// </summary>
            public GroupInfo TryAdd(IUpdateAction action) {
                GroupInfo groupUpdateInfo = NeedAddUpdate(action);
                if(groupUpdateInfo.GroupAction == GroupAction.CompatibleAction)
                    updates.Add(action);
                return groupUpdateInfo;
            }
            protected void Add(IUpdateAction action) {
                updates.Add(action);
            }
            protected void Remove(IUpdateAction action) {
                updates.Remove(action);
            }

            /// <summary>
            /// Lazy filter over the live list, so callers must not remove entries while enumerating
            /// it; the removal code collects its matches first.
            /// </summary>
            public IEnumerable<T> GetUpdates<T>() where T : IUpdateAction {
                foreach(var action in updates)
                    if(action is T)
                        yield return (T)action;
            }
            public void Clear() {
                updates.Clear();
            }
        }
        /// <summary>
        /// Holds actions for the single series taken from the first action.
        /// </summary>
        internal class UpdateSeriesActionsGroup : UpdateActionsGroupBase {
            readonly ISeriesBase series;
            public UpdateSeriesActionsGroup(IUpdateAction action) {
                series = ((ISeriesUpdateAction)action).Series;
                Add(action);
            }
            /// <summary>
            /// Only an action whose type equals CleanCollection exactly discards earlier points
            /// actions; a mask combining it with other bits does not.
            /// </summary>
            void RemovePreviousPointsUpdates(SeriesPointsCollectionAction pointsAction) {
                if(pointsAction.UpdateType == CollectionActionType.CleanCollection)
                    RemovePreviousPointsUpdates(pointsAction.Series);
            }
            void RemovePreviousPointsUpdates(ISeries series) {
                // Matches are collected before removal because GetUpdates enumerates the same list
                // that is being changed.
                List<IUpdateAction> removedUpdates = new List<IUpdateAction>();
                foreach(SeriesPointsCollectionActionBase action in GetUpdates<SeriesPointsCollectionActionBase>()) {
                    if(action.Series == series)
                        removedUpdates.Add(action);
                }
                foreach(IUpdateAction removeAction in removedUpdates)
                    Remove(removeAction);
            }
            /// <summary>
            /// The rules apply in order. A series clean empties any group, and actions for another
            /// series or moves are refused. A remove cancels a pending insert, and everything else
            /// is merged, dropped or stored.
            /// </summary>
            protected override GroupInfo NeedAddUpdate(IUpdateAction action) {
                ISeriesUpdateAction seriesAction = action as ISeriesUpdateAction;
                if(seriesAction == null)
                    return new GroupInfo(GroupAction.NotCompatibleAction);
                // A series collection clean matches every group whatever its series, and each
                // group empties itself and asks for removal. Once every group has answered, the
                // aggregator stores the clean in a new group. Example: groups for series A and B
                // both return RemoveGroup, then a third group is created holding only the clean.
                if(action is SeriesCollectionAction && ActionTypeHelper.ShouldCleanCollection((action as SeriesCollectionAction).UpdateType)) {
                    Clear();
                    return new GroupInfo(GroupAction.RemoveGroup);
                } 
                // Actions for another series, and any Move, are never merged into this group.
                if(seriesAction.Series != series || (action is SeriesCollectionAction && ActionTypeHelper.ShouldMoveInCollection((action as SeriesCollectionAction).UpdateType)))
                    return new GroupInfo(GroupAction.NotCompatibleAction);

                // A remove of this series always empties the group. If an insert for it was
                // pending, the pair cancels: RefreshGroup carries that insert's index (the last
                // one found if there are several) and the remove is not stored. Otherwise the
                // remove falls through and becomes the group's only action.
                if(action is SeriesCollectionAction && ActionTypeHelper.ShouldRemoveFromCollection((action as SeriesCollectionAction).UpdateType)) {
                    GroupInfo needInsert = null;
                    foreach(SeriesCollectionAction col in GetUpdates<SeriesCollectionAction>())
                        if(ActionTypeHelper.ShouldInsertInCollection(col.UpdateType))
                            needInsert = new GroupInfo(GroupAction.RefreshGroup, col.Index);
                    Clear();
                    if(needInsert != null)
                        return needInsert;
                } else {
                    // While an insert of this series is pending, any later action for it is
                    // absorbed without being stored.
                    foreach(SeriesCollectionAction col in GetUpdates<SeriesCollectionAction>())
                        if(ActionTypeHelper.ShouldInsertInCollection(col.UpdateType))
                            return new GroupInfo(GroupAction.CompatibleActionOnlyBySender);
                    // The loop returns on its first pass, so the incoming flags are added only to
                    // the first stored UpdateSeriesAction. With none stored, the loop body never
                    // runs and the action is stored as a new entry.
                    if(action is UpdateSeriesAction) {
                        foreach(UpdateSeriesAction updateAction in GetUpdates<UpdateSeriesAction>()) {
                            updateAction.AddActionType(((UpdateSeriesAction)action).UpdateType);
                            return new GroupInfo(GroupAction.CompatibleActionOnlyBySender);
                        }
                    } else if(action is UpdateSeriesPointAction) {
                        // A second update for a point the group already holds is dropped; updates
                        // for other points are stored.
                        foreach(UpdateSeriesPointAction updateAction in GetUpdates<UpdateSeriesPointAction>())
                            if(((UpdateSeriesPointAction)action).SeriesPoint == updateAction.SeriesPoint)
                                return new GroupInfo(GroupAction.CompatibleActionOnlyBySender);
                    } else if(action is SeriesPointsCollectionAction)
                        RemovePreviousPointsUpdates((SeriesPointsCollectionAction)action);
                    else if(action is SeriesCollectionAction && ActionTypeHelper.ShouldInsertInCollection(((SeriesCollectionAction)action).UpdateType))
                        RemovePreviousPointsUpdates(((SeriesCollectionAction)action).Series);
                }
                return new GroupInfo(GroupAction.CompatibleAction);
            }
            /// <summary>
            /// Shifts stored collection indices above the removed series down by one. Example: with
            /// removed index 2, Index 5 becomes 4 and OldIndex 3 becomes 2, while an index of 2 or
            /// less stays.
            /// </summary>
            public override void RefreshAfterRemoveGroup(int seriesIndex) {
                foreach(SeriesCollectionAction action in GetUpdates<SeriesCollectionAction>()) {
                    if(action.Index > seriesIndex) action.Index--;
                    if(action.OldIndex > seriesIndex) action.OldIndex--;
                }
            }
        }
        /// <summary>
        /// Holds actions for one axis. The first UpdateAxisAction collects the flags of later ones,
        /// and other axis actions are stored as they come.
        /// </summary>
        internal class UpdateAxisActionsGroup : UpdateActionsGroupBase {
            readonly IAxisData axis;
            public UpdateAxisActionsGroup(UpdateAxisActionBase action) {
                axis = action.Axis;
                Add(action);
            }
            protected override GroupInfo NeedAddUpdate(IUpdateAction action) {
                UpdateAxisActionBase axisAction = action as UpdateAxisActionBase;
                // Non-axis actions and actions for other axes are refused, so the aggregator keeps
                // searching.
                if(axisAction == null || axisAction.Axis != axis)
                    return new GroupInfo(GroupAction.NotCompatibleAction);
                if(action is UpdateAxisAction) {
                    foreach(UpdateAxisAction updateAction in GetUpdates<UpdateAxisAction>()) {
                        updateAction.AddActionType(((UpdateAxisAction)action).UpdateType);
                        return new GroupInfo(GroupAction.CompatibleActionOnlyBySender);
                    }
                }
                return new GroupInfo(GroupAction.CompatibleAction);
            }
            /// <summary>
            /// Axis groups store no series indices, so a series removal leaves them unchanged.
            /// </summary>
            public override void RefreshAfterRemoveGroup(int seriesIndex) {
            }
        }

        /// <summary>
        /// Order matters, because an action goes to the first group that accepts it.
        /// </summary>
        readonly List<UpdateActionsGroupBase> updateGroups = new List<UpdateActionsGroupBase>();
        /// <summary>
        /// Groups that cleared themselves during the current batch. Add skips them, and
        /// RemoveGroups takes them out at the end of AddRange.
        /// </summary>
        readonly List<UpdateActionsGroupBase> groupsToRemove = new List<UpdateActionsGroupBase>();
        /// <summary>
        /// OR of every aggregator flag seen across all AddRange calls; Clear leaves it as it is.
        /// </summary>
        CommonActionType aggregatorActionType = CommonActionType.Empty;
        public CommonActionType UpdateType {
            get {
                return aggregatorActionType;
            }
        }
        void Add(IUpdateAction update) {
            // A null action is ignored.
            if(update == null)
                return;
            foreach(UpdateActionsGroupBase group in updateGroups) {
                if(groupsToRemove.Contains(group))
                    continue;
                GroupInfo groupInfo = group.TryAdd(update);
                switch(groupInfo.GroupAction) {
                    case GroupAction.NotCompatibleAction:
                        break;
                    case GroupAction.CompatibleAction:
                    case GroupAction.CompatibleActionOnlyBySender:
                        return;
                    // Nothing is stored for the cancelled pair, and the emptied group stays in the
                    // list.
                    case GroupAction.RefreshGroup:
                        RefreshGroups(groupInfo.SeriesIndex);
                        return;
                    // Marking instead of removing keeps the foreach over updateGroups valid, and
                    // the loop goes on so other groups also see the action.
                    case GroupAction.RemoveGroup:
                        groupsToRemove.Add(group);
                        break;
                }
            }
            // Reached when every group refused or asked for removal, so the action starts its own
            // group.
            updateGroups.Add(UpdateActionsGroupBase.CreateGroup(update));
        }
        /// <summary>
        /// Flags only accumulate here, and no group is involved.
        /// </summary>
        void Add(AggregatorUpdateAction update) {
            if(update != null)
                aggregatorActionType |= update.UpdateType;
        }
        void RefreshGroups(int removedSeriesIndex) {
            foreach(UpdateActionsGroupBase group in updateGroups)
                group.RefreshAfterRemoveGroup(removedSeriesIndex);
        }
        void RemoveGroups() {
            foreach(UpdateActionsGroupBase group in groupsToRemove) {
                updateGroups.Remove(group);
            }
            groupsToRemove.Clear();
        }
        public void AddRange(IEnumerable<IUpdateAction> updates) {
            foreach(IUpdateAction update in updates) {
                AggregatorUpdateAction aggregatorUpdate = update as AggregatorUpdateAction;
                if(aggregatorUpdate != null)
                    Add(aggregatorUpdate);
                else
                    Add(update);
            }
            // Removal is deferred to the end of the batch; groups marked earlier are skipped
            // for the rest of it.
            RemoveGroups();
        }
        /// <summary>
        /// Copies into a new list in group order, so the result stays valid if the groups change
        /// afterwards.
        /// </summary>
        public IEnumerable<T> GetUpdates<T>() where T : IUpdateAction {
            List<T> list = new List<T>();
            foreach(UpdateActionsGroupBase group in updateGroups)
                list.AddRange(group.GetUpdates<T>());
            return list;
        }
        /// <summary>
        /// Empties the groups but keeps the groups themselves and the flag mask in place.
        /// </summary>
        public void Clear() {
            foreach(UpdateActionsGroupBase group in updateGroups)
                group.Clear();
        }
        /// <summary>
        /// Range-change flags are reported only when UpdateVisualPointIndicesOnly is also set.
        /// Example: a mask with only RaiseWholeRangeChanged gives NoChanges, and adding
        /// UpdateVisualPointIndicesOnly gives WholeArgumentRangeUpdated.
        /// </summary>
        public SeriesControllerChanges GetSeriesControllerChanges() {
            SeriesControllerChanges result = SeriesControllerChanges.NoChanges;
            if(ActionTypeHelper.ShouldUpdateVisualPointIndicesOnly(aggregatorActionType)) {
                if(ActionTypeHelper.ShouldRaiseWholeRangeChanged(aggregatorActionType))
                    result |= SeriesControllerChanges.WholeArgumentRangeUpdated;
                if(ActionTypeHelper.ShouldRaiseVisualRangeChanged(aggregatorActionType))
                    result |= SeriesControllerChanges.VisualArgumentRangeUpdated;
            }
            return result;
        }
    }
}
