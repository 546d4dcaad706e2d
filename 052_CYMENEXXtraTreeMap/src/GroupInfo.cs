/*
 * Holds one node of a grouping hierarchy: an interactive element, the node's group value, its
 * parent node, and lists for child groups and source items that start empty. The path from the
 * root down to this node is built on first request by walking the parent links upward, then kept
 * in groupPath.
 */
namespace CYMENEX.XtraTreeMap
{
    public class GroupInfo
    {
        readonly System.Collections.Generic.List<object> groupPath = new System.Collections.Generic.List<object>();
        readonly CYMENEX.XtraTreeMap.Native.IInteractiveElement item;
        readonly object groupValue;
        readonly GroupInfo parentGroup;
        readonly System.Collections.Generic.List<object> sourceItems;
        readonly System.Collections.Generic.List<GroupInfo> childGroups;
        internal CYMENEX.XtraTreeMap.Native.IInteractiveElement Item { get { return item; } }
        internal System.Collections.Generic.List<object> GroupPath
        {
            get
            {
                // The walk runs only while the list is empty; a filled path always holds at least
                // this group's own value, so after the first fill this check skips the walk.
                if (groupPath.Count == 0)
                    FillGroupPath(this, groupPath);
                return groupPath;
            }
        }
        public System.Collections.Generic.IEnumerable<object> SourceItems { get { return sourceItems; } }
        public object GroupValue { get { return groupValue; } }
        public System.Collections.Generic.IEnumerable<GroupInfo> ChildGroups { get { return childGroups; } }
        internal GroupInfo(CYMENEX.XtraTreeMap.Native.IInteractiveElement item, object groupValue, GroupInfo parentGroup)
        {
            this.item = item;
            this.groupValue = groupValue;
            this.parentGroup = parentGroup;
            sourceItems = new System.Collections.Generic.List<object>();
            childGroups = new System.Collections.Generic.List<GroupInfo>();
        }
        void FillGroupPath(GroupInfo group, System.Collections.Generic.List<object> result)
        {
            // Inserting at the front while climbing puts the root value first: for root A, child B
            // and grandchild C, the walk from C gives [A, B, C].
            result.Insert(0, group.GroupValue);
            if (group.parentGroup != null)
                FillGroupPath(group.parentGroup, result);
        }
    }
}
