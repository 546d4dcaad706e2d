/*
 * Builds, on first use, a tree of GroupInfo nodes that mirrors the container's ActualItems: every
 * item with children becomes a group, and every childless item adds its Source to the SourceItems
 * of all groups above it. Beside the tree it records, per nesting level, which group values occur
 * there. A lookup by a list of group values first drops values found at no level, then orders the
 * rest into a chain from the root and walks that chain down the tree. ClearGroups empties both
 * stores so the next access rebuilds them.
 */
namespace CYMENEX.XtraTreeMap.Native {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    public class GroupInfoManager {
        private readonly ISupportSelectionContainer container;
        public IEnumerable<GroupInfo> Groups {
            get {
                EnsureGroups();
                return groupInfos;
            }
        }
        /// <summary>
        /// Top-level groups; stays empty until EnsureGroups fills it.
        /// </summary>
        readonly List<GroupInfo> groupInfos = new List<GroupInfo>();
        /// <summary>
        /// Per-depth lists of group values; index is the nesting level, used to drop path values
        /// that belong to no group.
        /// </summary>
        readonly List<List<object>> groupValues = new List<List<object>>();
        public GroupInfoManager(ISupportSelectionContainer container) {
            this.container = container;
        }

        /// <summary>
        /// Building runs only while groupInfos is empty, so a container with no grouped items
        /// starts a new build on every access. After the items change, ClearGroups is needed to
        /// force a rebuild.
        /// </summary>
        void EnsureGroups() {
            if (groupInfos.Count == 0)
                FillGroupsInfos(container.ActualItems, groupInfos, new List<IEnumerable<object>>(), null, 0);
        }
        /// <summary>
        /// listChildren works as a stack holding the SourceItems list of every group on the current
        /// path from the root, and level indexes groupValues.
        /// </summary>
        void FillGroupsInfos(IEnumerable<IInteractiveElement> items, IList<GroupInfo> groupsInfos, List<IEnumerable<object>> listChildren, GroupInfo parent, int level) {
            // Each call appends one list, so by the time a call at level L stores a value,
            // groupValues already holds at least L + 1 lists.
            groupValues.Add(new List<object>());
            foreach (IInteractiveElement item in items) {
                if (item.Children.Any()) {
                    object value = item.GroupValue;
                    GroupInfo groupInfo = new GroupInfo(item, value, parent);
                    groupValues[level].Add(value); 
                    groupsInfos.Add(groupInfo);
                    // Pushed before descending and popped at the end of the child call, so the
                    // stack always matches the chain of open groups.
                    listChildren.Add(groupInfo.SourceItems);
                    FillGroupsInfos(item.Children, (IList<GroupInfo>)groupInfo.ChildGroups, listChildren, groupInfo, level + 1);
                } else {
                    // A leaf's Source goes into every enclosing group: for groups A > B holding
                    // leaf x, x ends up in both A.SourceItems and B.SourceItems.
                    foreach (IEnumerable<object> list in listChildren) {
                        ((List<object>)list).Add(item.Source); 
                    }
                }
            }
            // The root call starts with an empty stack, and every push is popped by a child call,
            // so the root call reaches here with nothing to pop; the guard stops it from removing
            // at index -1.
            if (listChildren.Count > 0)
                listChildren.RemoveAt(listChildren.Count - 1); 
        }
        GroupInfo FindGroupByPath(IList<object> groupValues) {
            IEnumerable valuesByLevel = VerifyAndSortByGroupLevel(groupValues);
            GroupInfo result = null;
            IEnumerable<GroupInfo> infos = groupInfos;
            // Each value must match a group among the children of the previous match. The walk
            // stops with null at the first miss, and an empty value list also yields null.
            foreach (object value in valuesByLevel) {
                result = FilterGroupInfos(infos, value);
                if (result == null) break;
                infos = result.ChildGroups;
            }
            return result; 
        }
        GroupInfo FilterGroupInfos(IEnumerable<GroupInfo> groupInfos, object value) {
            foreach (GroupInfo info in groupInfos) {
                if (info.GroupValue.Equals(value)) return info;
            }
            return null; 
        }
        /// <summary>
        /// Orders the path values along a chain of groups from the root that uses them all and
        /// drops values found at no level. When no such chain exists the values are returned as
        /// they are, so the lookup fails.
        /// </summary>
        IEnumerable VerifyAndSortByGroupLevel(IList<object> groupValues) {
            // Values found at no level of groupValues are discarded before ordering.
            List<object> remaining = groupValues.Where(v => GetGroupLevel(v) >= 0).ToList();
            return OrderByGroups(groupInfos, remaining) ?? remaining;
        }
        /// <summary>
        /// Depth-first search with backtracking: each group whose value is still unused is tried,
        /// and the first branch that uses up every value wins. Example: values [2020, Europe] with
        /// a tree Europe &gt; 2020 give [Europe, 2020]. Null means no branch used them all.
        /// </summary>
        List<object> OrderByGroups(IEnumerable<GroupInfo> infos, List<object> remaining) {
            if (remaining.Count == 0)
                return new List<object>();
            foreach (GroupInfo info in infos.Where(g => remaining.Contains(g.GroupValue))) {
                List<object> rest = new List<object>(remaining);
                // Remove drops a single occurrence, so a value listed twice must occur at two
                // levels of the chain.
                rest.Remove(info.GroupValue);
                List<object> ordered = OrderByGroups(info.ChildGroups, rest);
                if (ordered != null) {
                    ordered.Insert(0, info.GroupValue);
                    return ordered;
                }
            }
            return null;
        }
        int GetGroupLevel(object groupValue) {
            for (int i = 0; i < groupValues.Count; i++) {
                // Returns the first, shallowest level that holds the value; -1 means the value is
                // unknown.
                if (groupValues[i].Contains(groupValue)) return i;
            }
            return -1;
        }
        /// <summary>
        /// Compares items by reference and searches depth-first. Returns the first group whose Item
        /// is the given element, or null.
        /// </summary>
        GroupInfo FindGroupByItem(IInteractiveElement item, IEnumerable<GroupInfo> groups) {
            foreach (GroupInfo info in groups) {
                if (info.Item == item) return info;
                if (info.ChildGroups.Any()) {
                    GroupInfo result = FindGroupByItem(item, info.ChildGroups);
                    if (result != null) return result;
                }
            }
            return null;
        }
        public void ClearGroups() {
            groupInfos.Clear();
            groupValues.Clear();
        }
        public IEnumerable<object> GetGroupChildren(IList<object> groupValues) {
            // An empty path returns an empty list without building the groups.
            if (groupValues.Count == 0)
                return new List<object>();
            EnsureGroups();
            GroupInfo groupInfo = FindGroupByPath(groupValues);
            if (groupInfo == null) {
                IEnumerable<object> res = new List<object>();
                return res;
            }
            return groupInfo.SourceItems;
        }
        public void FillSelectedGroup(SelectedGroupCollection selectedGroups, IInteractiveElement item) {
            EnsureGroups();
            selectedGroups.AddInternal(FindGroupByItem(item, groupInfos).GroupPath);
        }
    }
}
