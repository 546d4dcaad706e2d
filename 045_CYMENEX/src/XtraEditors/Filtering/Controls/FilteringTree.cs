/*
 * Builds a checkable filter tree whose nodes hold a value, a display text and an interval tag,
 * plus a helper that keeps a leading "show all" node in step with the item nodes after it. Date
 * and time branches are filled through the Add* methods, which record every child in a per-node
 * cache. ApplyFilter and ResetFilter later rebuild the visible children from that cache. Some
 * interval branches keep part of their children in a side list outside Nodes, so counts and
 * enumeration go through GetNodesCount and GetNodes.
 */
namespace CYMENEX.XtraEditors.Filtering.Controls {
    using CYMENEX.Data.Filtering.Internal;
    using CYMENEX.Utils.Design;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Windows.Forms;
    using CYMENEX.Utils.Filtering.Internal;

    /// <summary>
    /// Treats node 0 of the FilterTreeControl as the aggregate and nodes 1 onward as items:
    /// UpdateCheckStateElement pushes the items' combined state up to node 0, and
    /// UpdateCheckStateItems pushes node 0's state down.
    /// </summary>
    public class TreeShowAllElement {
        readonly FilterTreeControl control;
        readonly string caption = string.Empty;

    #region Base - protected

        public TreeShowAllElement(FilterTreeControl control, string caption) {
            this.control = control;
            this.caption = caption;
        }

        /// <summary>
        /// Node 1's state is the reference whether or not node 1 is enabled, and only enabled nodes
        /// from index 2 on are compared with it. For example Checked, Checked, disabled Unchecked
        /// gives Checked, while Checked then an enabled Unchecked gives Indeterminate. With fewer
        /// than two nodes there are no items and the result is Unchecked.
        /// </summary>
        protected internal CheckState ItemsCheckStyle() {
            if(NodeCount < 2)
                return CheckState.Unchecked;

            CheckState itemCheckState = GetFilterNode(1).CheckState;
            for(int i = 2; i < NodeCount; i++) {
                FilterTreeNode node = GetFilterNode(i);
                if(node.Enabled && node.CheckState != itemCheckState)
                    return CheckState.Indeterminate;
            }
            return itemCheckState;
        }

        public override string ToString() {
            if(!string.IsNullOrEmpty(caption))
                return caption;
            else
                return FilteringLocalizer.GetString(FilteringLocalizerStringId.PopupSelectedData);
        }

    #endregion

    #region Values

        public int NodeCount {
            get { return control.NodeCount; }
        }

        public FilterTreeNode GetFilterNode(int index) {
            return control.GetFilterNode(index);
        }
    #endregion

        public void UpdateCheckStateElement() {
            control.SetCheckStateInternal(GetFilterNode(0), ItemsCheckStyle());
        }
        /// <summary>
        /// An Indeterminate node 0 counts as not Checked, so every enabled item is unchecked in
        /// that case; disabled items keep their state.
        /// </summary>
        public void UpdateCheckStateItems() {
            CheckState state = GetFilterNode(0).CheckState;
            control.BeginUpdate();
            // The counter is raised for the whole loop and lowered before EndUpdate, so the two
            // changes must stay paired and in this order.
            control.lockNodeChecked++;
            for(int i = 1; i < NodeCount; i++) {
                FilterTreeNode node = GetFilterNode(i);
                if(!node.Enabled)
                    continue;
                control.CheckBranch(node, state == CheckState.Checked);
            }
            control.lockNodeChecked--;
            control.EndUpdate();
        }
    }

    /// <summary>
    /// Tree node that keeps the value it filters on apart from its display text; the Tag holds an
    /// interval object that decides whether the node's children may be compacted.
    /// </summary>
    public class FilterTreeNode : DXSolutionTreeNode {
        readonly object valueCore;

        public FilterTreeNode(object value) : this(value, GetDescription(value), null) { }
        public FilterTreeNode(object value, string description, object tag) : this(value, description, CheckState.Unchecked, true, tag) { }
        FilterTreeNode(object value, string description, CheckState checkState, bool enabled, object tag) : base(description) {
            this.valueCore = value;
            Enabled = enabled;
            Tag = tag;
            // Both flags come from one CheckState, so an Indeterminate node has Checked false and
            // IsIndeterminate true, and the CheckState getter tests IsIndeterminate first.
            Checked = checkState == CheckState.Checked;
            IsIndeterminate = checkState == CheckState.Indeterminate;
        }
        static string GetDescription(object value) {
            return value != null ? value.ToString() : string.Empty;
        }

        public object Value {
            get { return valueCore; }
        }

        public CheckState CheckState {
            get {
                if(IsIndeterminate)
                    return CheckState.Indeterminate;
                return Checked ? CheckState.Checked : CheckState.Unchecked;
            }
        }

        public string Description {
            get { return Text; }
            set { Text = value; }
        }

        const bool ALLOWCOMPACTION = true;

        /// <summary>
        /// Children held outside Nodes; null means no side list, while an empty list still makes
        /// AddNode route through AddNodeWithCompaction.
        /// </summary>
        List<FilterTreeNode> compactedNodes;
        /// <summary>
        /// Every child added by the Add* methods, in insertion order; it is never pruned, and
        /// filtering rebuilds the visible children from it.
        /// </summary>
        List<FilterTreeNode> cacheNodes = new List<FilterTreeNode>();
        internal int GetNodesCount() {
            return Nodes.Count + (this.compactedNodes != null ? this.compactedNodes.Count : 0);
        }
        internal IEnumerable<FilterTreeNode> GetNodes() {
            foreach(FilterTreeNode item in Nodes)
                yield return item;
            if(this.compactedNodes != null)
                foreach(var item in this.compactedNodes)
                    yield return item;
        }

        /// <summary>
        /// Requires at least two children already in Nodes and one of the listed interval tags, so
        /// the first two children added to any branch always land in Nodes.
        /// </summary>
        bool AllowNodesCompaction {
            get {
                if(Nodes.Count <= 1)
                    return false;
                return Tag is MonthInterval || Tag is HoursInterval || Tag is MinutesInterval || Tag is DateOnlyMonthInterval
                    || Tag is TimeIntervalMinute || Tag is TimeIntervalSecond;
            }
        }

        /// <summary>
        /// Appends the side list after the visible children and drops it, so later AddNode calls go
        /// straight to Nodes.
        /// </summary>
        internal void EnsureCompactedNodes() {
            if(compactedNodes != null) {
                Nodes.AddRange(compactedNodes.ToArray());
            }
            compactedNodes = null;
        }

        /// <summary>
        /// Keeps only the first child in Nodes, e.g. five children leave one in Nodes and four in
        /// the side list. Does nothing when compaction is not allowed or a side list already
        /// exists, even an empty one.
        /// </summary>
        internal void CompactNodes() {
            if(!AllowNodesCompaction || compactedNodes != null)
                return;
            compactedNodes = new List<FilterTreeNode>(Nodes.Count - 1);
            for(int i = 1; i < Nodes.Count; i++)
                compactedNodes.Add((FilterTreeNode)Nodes[i]);
            foreach(var item in compactedNodes)
                Nodes.Remove(item);
        }

        /// <summary>
        /// Traced from an empty branch with a month tag: the first and second days go into Nodes,
        /// the third and later into compactedNodes.
        /// </summary>
        void AddNodeWithCompaction(FilterTreeNode node) {
            if(!AllowNodesCompaction) {
                Nodes.Add(node);
                return;
            }
            if(compactedNodes == null)
                compactedNodes = new List<FilterTreeNode>();
            compactedNodes.Add(node);
        }

        /// <summary>
        /// Months bypass compaction; the value is the month number, the text is the culture's month
        /// name and the tag covers the month from day 1. The node is returned so days can be added
        /// under it.
        /// </summary>
        internal FilterTreeNode AddMonth(CultureInfo culture, DateTime date) {
            string name = culture.DateTimeFormat.GetMonthName(date.Month);
            MonthInterval item = new MonthInterval(new DateTime(date.Year, date.Month, 1));
            FilterTreeNode node = new FilterTreeNode(date.Month, name, item);
            Nodes.Add(node);
            this.cacheNodes.Add(node);
            return node;
        }

        /// <summary>
        /// Only the most recently cached child is compared, so a day equal to the last one is
        /// skipped, but a repeat separated by other days is added again.
        /// </summary>
        internal void AddDay(DateTime date) {
            DayInterval item = new DayInterval(date);
            if(cacheNodes.Count > 0) {
                var lastInterval = cacheNodes[cacheNodes.Count - 1].Tag as DayInterval;
                if(lastInterval != null && item.Equals(lastInterval))
                    return;
            }
            string name = date.Day.ToString();
            FilterTreeNode node = new FilterTreeNode(date, name, item);
            AddNodeWithCompaction(node);
            cacheNodes.Add(node);
        }

        internal FilterTreeNode AddMonth(CultureInfo culture, DateOnly date) {
            string name = culture.DateTimeFormat.GetMonthName(date.Month);
            DateOnlyMonthInterval item = new DateOnlyMonthInterval(new DateOnly(date.Year, date.Month, 1));
            FilterTreeNode node = new FilterTreeNode(date.Month, name, item);
            Nodes.Add(node);
            this.cacheNodes.Add(node);
            return node;
        }

        internal void AddDay(DateOnly date) {
            DateOnlyDayInterval item = new DateOnlyDayInterval(date);
            if(cacheNodes.Count > 0) {
                var lastInterval = cacheNodes[cacheNodes.Count - 1].Tag as DateOnlyDayInterval;
                if(lastInterval != null && item.Equals(lastInterval))
                    return;
            }
            string name = date.Day.ToString();
            FilterTreeNode node = new FilterTreeNode(date, name, item);
            AddNodeWithCompaction(node);
            cacheNodes.Add(node);
        }

        internal FilterTreeNode AddHours(TimeSpan duration) {
            string name = duration.Hours.ToString();
            HoursInterval item = new HoursInterval(duration);
            FilterTreeNode node = new FilterTreeNode(duration.Hours, name, item);
            Nodes.Add(node);
            cacheNodes.Add(node);
            return node;
        }

        internal FilterTreeNode AddMinutes(TimeSpan duration) {
            // The text is the minute number after a colon with no padding, e.g. 5 minutes gives
            // ":5".
            string name = ":" + duration.Minutes.ToString();
            MinutesInterval item = new MinutesInterval(duration);
            FilterTreeNode node = new FilterTreeNode(duration.Minutes, name, item);
            AddNodeWithCompaction(node);
            cacheNodes.Add(node);
            return node;
        }

        internal void AddSeconds(TimeSpan duration) {
            string name = ":" + duration.Seconds.ToString();
            SecondsInterval item = new SecondsInterval(duration);
            // Unlike the other Add* methods, the node value is the whole TimeSpan rather than the
            // seconds part.
            FilterTreeNode node = new FilterTreeNode(duration, name, item);
            AddNodeWithCompaction(node);
            cacheNodes.Add(node);
        }

        internal FilterTreeNode AddMinute(TimeOnly time) {
            string name = ":" + time.Minute.ToString();
            TimeIntervalMinute item = new TimeIntervalMinute(time);
            FilterTreeNode node = new FilterTreeNode(time.Minute, name, item);
            AddNodeWithCompaction(node);
            cacheNodes.Add(node);
            return node;
        }

        internal FilterTreeNode AddSecond(TimeOnly time) {
            string name = ":" + time.Second.ToString();
            TimeIntervalSecond item = new TimeIntervalSecond(time);
            FilterTreeNode node = new FilterTreeNode(time.Second, name, item);
            AddNodeWithCompaction(node);
            cacheNodes.Add(node);
            return node;
        }

        internal void AddMillisecond(TimeOnly time) {
            string name = ":" + time.Millisecond.ToString();
            TimeIntervalMillisecond item = new TimeIntervalMillisecond(time);
            FilterTreeNode node = new FilterTreeNode(time.Millisecond, name, item);
            AddNodeWithCompaction(node);
            cacheNodes.Add(node);
        }

        /// <summary>
        /// Restores the complete subtree, since each cached child is reset recursively before being
        /// re-added.
        /// </summary>
        void ResetFilter() {
            Clear();
            foreach(var node in cacheNodes) {
                node.ResetFilter();
                AddNode(node);
            }
        }

        void Clear() {
            Nodes.Clear();
            compactedNodes?.Clear();
        }

        /// <summary>
        /// A null predicate, or a match on this node, keeps the whole subtree; otherwise a child is
        /// kept only when it or a descendant matches.
        /// </summary>
        internal bool ApplyFilter(Func<TreeNode, bool> predicate) {
            if(predicate == null || predicate(this)) {
                ResetFilter();
                return true;
            }
            Clear();
            foreach(var node in cacheNodes) {
                if(node.ApplyFilter(predicate))
                    AddNode(node);
            }
            // Nodes is empty after Clear, so the first re-added child always goes to Nodes and
            // this count is non-zero whenever any child survived, even in a compacted branch.
            return Nodes.Count > 0;
        }

        /// <summary>
        /// Rebuilding a branch that has a side list refills it in the same shape: two children in
        /// Nodes, the rest aside.
        /// </summary>
        void AddNode(FilterTreeNode node) {
            if(compactedNodes != null)
                AddNodeWithCompaction(node);
            else
                Nodes.Add(node);
        }
    }
}
