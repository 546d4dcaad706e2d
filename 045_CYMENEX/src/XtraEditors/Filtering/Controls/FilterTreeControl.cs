/*
 * Builds a checkable tree of filter values for DateTime, DateOnly, TimeSpan and TimeOnly data, and
 * turns the user's checks back into intervals. GenerateTree builds the nodes on a worker task
 * through GenerateTreeCore. It groups consecutive values into levels (year/month/day for dates;
 * days/hours/minutes/seconds for spans; hour/minute/second/millisecond for times) and sets each
 * node's starting check state from the given intervals. A UI-scheduler continuation then stores
 * the result in dataNodes, applies the current search predicate and shows the nodes. Two counters,
 * lockCheckBranch and lockNodeChecked, keep a branch cascade or a programmatic check from
 * re-triggering cascades or raising NodeChecked. GetIntervals walks the visible nodes and yields
 * the Tag intervals of checked nodes.
 */
using CYMENEX.Data;
using CYMENEX.Data.Filtering;
using CYMENEX.Data.Linq;
using CYMENEX.Utils;
using CYMENEX.Utils.DPI;
using CYMENEX.Utils.Design;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Filtering.Internal;
using CYMENEX.Utils.Threading;
using CYMENEX.XtraEditors.Filtering.Internal;
using CYMENEX.XtraWaitForm;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace CYMENEX.XtraEditors.Filtering.Controls;

/// <summary>
/// Represents filtering tree view for <see cref="DateTime"/>, <see cref="DateOnly"/>, <see cref="TimeSpan"/> and <see cref="TimeOnly"/> data-types.
/// </summary>
[System.ComponentModel.ToolboxItem(false)]
public class FilterTreeControl : DXSolutionTreeViewScrollable
{
    /// <summary>
    /// Key object under which NodeChecked handlers are stored in the component's Events list.
    /// </summary>
    readonly object nodeChecked = new();
    /// <summary>
    /// Every top-level node from the last generation. Nodes holds only the subset that passes the
    /// search filter, and FilterNodes rebuilds Nodes from this array.
    /// </summary>
    private FilterTreeNode[] dataNodes;
    /// <summary>
    /// Created lazily by CreateShowAllNode. FilterNodes puts it first in Nodes whenever it passes
    /// the filter.
    /// </summary>
    private FilterTreeNode showAllNode;
    /// <summary>
    /// Nonzero while a BranchOperationContext is alive. OnAfterCheck then skips CheckBranch, so
    /// check changes made during a branch operation do not cascade again.
    /// </summary>
    private int lockCheckBranch = 0;
    /// <summary>
    /// While above zero, OnBeforeCheck skips the base call and OnNodeChecked raises nothing. It is
    /// passed by ref into the static SetCheckStateInternal overloads.
    /// </summary>
    internal int lockNodeChecked = 0;
    /// <summary>
    /// Kept so that a tree regenerated later by GenerateTree is filtered with the same search.
    /// </summary>
    private Func<TreeNode, bool> searchPredicate;

    /// <summary>
    /// Shared, type-level descriptor used to compile search criteria into predicates over TreeNode.
    /// </summary>
    private static readonly CriteriaCompilerDescriptor searchDescriptor = CriteriaCompilerDescriptor.Get(typeof(TreeNode));

    /// <inheritdoc/>
    protected override void Dispose(bool disposing)
    {
        dataNodes = null;
        base.Dispose(disposing);
    }

    /// <summary>Nodes count.</summary>
    public int NodeCount { get => Nodes.Count; }

    /// <summary>
    /// Create a special show all node.
    /// </summary>
    public FilterTreeNode CreateShowAllNode(string? selectAllName = null)
    {
        // Only the first call creates the node. Later calls return it unchanged and ignore
        // selectAllName.
        if (showAllNode is null)
        {
            showAllNode = new FilterTreeNode(new TreeShowAllElement(this, selectAllName));
        }
        return showAllNode;
    }

    /// <summary>Get data-node</summary>
    /// <param name="index">Node index.</param>
    public FilterTreeNode GetFilterNode(int index)
    {
        // Out-of-range indexes return null instead of throwing. A node that is not a
        // FilterTreeNode also gives null through the as cast.
        if (index < 0 || index > NodeCount - 1)
        {
            return null;
        }
        return Nodes[index] as FilterTreeNode;
    }

    /// <summary>
    /// Checks only top-level nodes, in display order, and returns the Value of the first one the
    /// predicate accepts, or null if none does.
    /// </summary>
    internal object? FindValue(System.Predicate<object> predicate)
    {
        foreach (FilterTreeNode node in Nodes)
        {
            if (node is not null && predicate(node.Value))
            {
                return node.Value;
            }
        }
        return null;
    }

    internal void ExpandByMonth()
    {
        // Expands only top-level nodes. Each expansion passes through OnBeforeExpand, which
        // materializes that node's children.
        foreach (FilterTreeNode node in Nodes)
        {
            node.Expand();
        }
    }

    internal void GenerateTree<T>(object[] values,
        IReadOnlyCollection<Interval<T>> intervals, Action updateAllNodes, string emptyName,
        Action updateUIAction, TaskScheduler uiScheduller)
        where T : struct
    {
        ProgressPanel progress = null;
        // A panel is created only when EnsureProgressPanel returns true for this value count. In
        // that case it is parented to the tree so it shows over it.
        if (ProgressTracker.EnsureProgressPanel(ref progress, values.Length))
        {
            progress.Parent = this;
        }

        // ContinueWith is called without continuation options, so every step runs whether or not
        // generation succeeded. If the task faulted, nodesTask.Result throws inside the first
        // step, yet the later steps still complete the progress and destroy the panel.
        GenerateTreeAsync<T>(values, intervals, emptyName).ContinueWith(nodesTask =>
        {
            // The first and last continuations run on uiScheduller, so Nodes and TopNode are
            // touched only there. BeginUpdate/EndUpdate batch the rebuild into one repaint.
            BeginUpdate();
            dataNodes = nodesTask.Result;
            // Reapplies the stored search predicate so a search typed before generation finished
            // still applies to the new nodes.
            FilterNodes(searchPredicate);
            ExpandByMonth();
            updateAllNodes?.Invoke();
            // Scrolls back to the first visible node, or clears TopNode when the filter left
            // nothing.
            TopNode = Nodes.Count > 0 ? Nodes[0] : null;
            EndUpdate();
            updateUIAction?.Invoke();
        }, uiScheduller).ContinueWith(t =>
        {
            ProgressTracker.CompleteVisibleProgress();
        }).ContinueWith(t =>
        {
            ProgressTracker.DestroyProgressPanel(ref progress);
        }, uiScheduller);
    }

    private Task<FilterTreeNode[]> GenerateTreeAsync<T>(object[] values, object intervals, string emptyName)
        where T : struct
    {
        // The culture is read here on the calling thread and passed as task state. Inside the
        // task, CultureInfo.CurrentCulture would be the worker thread's culture; month names use
        // the captured one.
        var state = new Tuple<CultureInfo, object[]>(CultureInfo.CurrentCulture, values);
        return Task<FilterTreeNode[]>.Factory.StartNew(state =>
        {
            var args = state as Tuple<CultureInfo, object[]>;
            // Picks the GenerateTreeCore overload by T and casts the untyped intervals to match.
            // Any other T produces an empty array.
            if (typeof(T) == typeof(DateTime))
            {
                return GenerateTreeCore(args.Item1, args.Item2, (IReadOnlyCollection<Interval<DateTime>>)intervals, emptyName);
            }
            else if (typeof(T) == typeof(DateOnly))
            {
                return GenerateTreeCore(args.Item1, args.Item2, (IReadOnlyCollection<Interval<DateOnly>>)intervals, emptyName);
            }
            else if (typeof(T) == typeof(TimeSpan))
            {
                return GenerateTreeCore(args.Item2, (IReadOnlyCollection<Interval<TimeSpan>>)intervals, emptyName);
            }
            else if (typeof(T) == typeof(TimeOnly))
            {
                return GenerateTreeCore(args.Item2, (IReadOnlyCollection<Interval<TimeOnly>>)intervals, emptyName);
            }
            return [];
        }, state);
    }

    /// <summary>
    /// On construction, increments the owning tree's lockCheckBranch and gathers the node and all
    /// its descendants. Dispose decrements the counter, so it must be used with using to keep the
    /// counter balanced.
    /// </summary>
    private sealed class BranchOperationContext : IDisposable
    {
        private readonly FilterTreeControl tree;
        private readonly Stack<FilterTreeNode> nodes = new Stack<FilterTreeNode>();

        public BranchOperationContext(FilterTreeNode node)
        {
            // For a node not yet attached to a FilterTreeControl, tree is null. Nodes are still
            // collected, but no counter is changed.
            tree = node.TreeView as FilterTreeControl;
            if (tree is not null)
            {
                tree.lockCheckBranch++;
            }
            CollectNodes(node, nodes);
        }

        void IDisposable.Dispose()
        {
            if (tree is not null)
            {
                tree.lockCheckBranch--;
            }
        }

        public int Count { get => nodes.Count; }

        public FilterTreeNode Pop() => nodes.Pop();

        /// <summary>
        /// Each node is pushed before its children, so Pop always returns a node after all of its
        /// descendants. For root R with children A (child a1) and B, pushes go R, A, a1, B and pops
        /// go B, a1, A, R. SetCheckStateInternal relies on this to derive a parent from children
        /// already set.
        /// </summary>
        private void CollectNodes(FilterTreeNode node, Stack<FilterTreeNode> nodes)
        {
            nodes.Push(node);//this node not checked yet so used simple stack - it provides deep first order, but with selection control not important deep first or deep last
            foreach (FilterTreeNode n in node.GetNodes())
            {
                CollectNodes(n, nodes);
            }
        }
    }

    private static BranchOperationContext EnterBranchOperation(FilterTreeNode node) => new BranchOperationContext(node);

    /// <inheritdoc/>
    protected override void OnAfterCheck(TreeViewEventArgs e)
    {
        // lockNodeChecked is raised around CheckBranch so the check changes it makes skip the
        // BeforeCheck event and do not each raise NodeChecked. The cascade runs only when this
        // check did not come from inside a branch operation.
        base.OnAfterCheck(e);
        try
        {
            lockNodeChecked++;
            if (lockCheckBranch == 0)
            {
                CheckBranch(e.Node, e.Node.Checked);
            }
        }
        finally
        {
            lockNodeChecked--;
        }
        // Called after the counter is restored, so NodeChecked fires once for the node the check
        // started on. It fires only if no outer locked operation is still running.
        OnNodeChecked(e);
    }

    /// <inheritdoc/>
    protected override void EnumChildren(TreeNode node, Action<TreeNode> handler)
    {
        // Depth-first pre-order over GetNodes(), the same child source that CollectNodes and
        // GetIntervals use, not the TreeNode.Nodes collection.
        foreach (TreeNode item in ((FilterTreeNode)node).GetNodes())
        {
            handler(item);
            EnumChildren(item, handler);
        }
    }

    /// <summary>
    /// Processes the subtree children-first. A node whose Tag matches is checked. Otherwise its
    /// state comes from its children: all checked gives Checked, any checked or indeterminate gives
    /// Indeterminate, none gives Unchecked. Example: a month outside every interval with days 1 and
    /// 2 checked and day 3 not becomes Indeterminate. An unmatched leaf stays Unchecked.
    /// </summary>
    private static void SetCheckStateInternal(FilterTreeNode node, Func<object?, bool> isMatch, ref int lockNodeChecked)
    {
        using var operation = EnterBranchOperation(node);
        while (operation.Count > 0)
        {
            var n = operation.Pop();
            bool isInState = isMatch(n.Tag);
            SetCheckStateInternal(n, isInState ? CheckState.Checked : CheckState.Unchecked, ref lockNodeChecked);

            if (!isInState)
            {
                if (n.GetNodesCount() > 0)
                {
                    if (n.GetNodes().All(n => ((TreeNode)n).Checked))
                    {
                        SetCheckStateInternal(n, CheckState.Checked, ref lockNodeChecked);
                    }
                    else
                    {
                        bool hasChecked = n.GetNodes().Any(n => n.IsIndeterminate || ((TreeNode)n).Checked);
                        SetCheckStateInternal(n, hasChecked ? CheckState.Indeterminate : CheckState.Unchecked, ref lockNodeChecked);
                    }
                }
            }
        }
    }

    private static void SetCheckStateInternal(FilterTreeNode node,
        IReadOnlyCollection<Interval<DateTime>> intervals, ref int lockNodeChecked)
    {
        // Each node's Tag is cast to Interval<DateTime>, so every node in the subtree must carry
        // an interval of that type.
        SetCheckStateInternal(node, (tag) => IsMatch((Interval<DateTime>)tag, intervals), ref lockNodeChecked);
    }

    private static void SetCheckStateInternal(FilterTreeNode node,
        IReadOnlyCollection<Interval<DateOnly>> intervals, ref int lockNodeChecked)
    {
        SetCheckStateInternal(node, (tag) => IsMatch((Interval<DateOnly>)tag, intervals), ref lockNodeChecked);
    }

    private static void SetCheckStateInternal(FilterTreeNode node,
        IReadOnlyCollection<Interval<TimeSpan>> intervals, ref int lockNodeChecked)
    {
        SetCheckStateInternal(node, (tag) => IsMatch((Interval<TimeSpan>)tag, intervals), ref lockNodeChecked);
    }

    private static void SetCheckStateInternal(FilterTreeNode node,
        IReadOnlyCollection<Interval<TimeOnly>> intervals, ref int lockNodeChecked)
    {
        SetCheckStateInternal(node, (tag) => IsMatch((Interval<TimeOnly>)tag, intervals), ref lockNodeChecked);
    }

    /// <summary>
    /// True when at least one interval in the collection covers the node's interval. An empty
    /// collection matches nothing.
    /// </summary>
    private static bool IsMatch(Interval<DateTime> date, IReadOnlyCollection<Interval<DateTime>> intervals)
    {
        foreach (var item in intervals)
        {
            if (IsMatch(item, date))
            {
                return true;
            }
        }
        return false;
    }

    private static bool IsMatch(Interval<DateOnly> date, IReadOnlyCollection<Interval<DateOnly>> intervals)
    {
        foreach (var item in intervals)
        {
            if (IsMatch(item, date))
            {
                return true;
            }
        }
        return false;
    }

    private static bool IsMatch(Interval<TimeSpan> duration, IReadOnlyCollection<Interval<TimeSpan>> intervals)
    {
        foreach (var item in intervals)
        {
            if (IsMatch(item, duration))
            {
                return true;
            }
        }
        return false;
    }

    private static bool IsMatch(Interval<TimeOnly> time, IReadOnlyCollection<Interval<TimeOnly>> intervals)
    {
        foreach (var item in intervals)
        {
            if (IsMatch(item, time))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Equal intervals match first. Otherwise x covers date when it starts no later and has an End
    /// no earlier than date's End. Example: x = Jan 1–Jan 31 and date = Jan 5–Jan 6 gives 1 ≤ 5 and
    /// 31 ≥ 6, so true. A date without End matches only by ==, and an x without End never covers a
    /// bounded date.
    /// </summary>
    private static bool IsMatch(Interval<DateTime> x, Interval<DateTime> date)
    {
        if (x == date)
        {
            return true;
        }
        if (x.Begin <= date.Begin)
        {
            return date.End is DateTime dateEnd
                ? (x.End is DateTime xEnd && xEnd >= dateEnd)
                : false;
        }
        return false;
    }

    private static bool IsMatch(Interval<DateOnly> x, Interval<DateOnly> date)
    {
        if (x == date)
        {
            return true;
        }
        if (x.Begin <= date.Begin)
        {
            return date.End is DateOnly dateEnd
                ? (x.End is DateOnly xEnd && xEnd >= dateEnd)
                : false;
        }
        return false;
    }

    private static bool IsMatch(Interval<TimeSpan> x, Interval<TimeSpan> duration)
    {
        if (x == duration)
        {
            return true;
        }
        if (x.Begin <= duration.Begin)
        {
            return duration.End is TimeSpan durationEnd
                ? (x.End is TimeSpan xEnd && xEnd >= durationEnd)
                : false;
        }
        return false;
    }

    private static bool IsMatch(Interval<TimeOnly> x, Interval<TimeOnly> time)
    {
        if (x == time)
        {
            return true;
        }
        if (x.Begin <= time.Begin)
        {
            return time.End is TimeOnly timeEnd
                ? (x.End is TimeOnly xEnd && xEnd >= timeEnd)
                : false;
        }
        return false;
    }

    /// <summary>
    /// Checked and IsIndeterminate are set together, so at most one of them is true. The counter is
    /// raised around the Checked assignment; when it is the tree's own counter, this silences
    /// BeforeCheck and NodeChecked.
    /// </summary>
    private static void SetCheckStateInternal(FilterTreeNode node, CheckState state, ref int lockNodeChecked)
    {
        lockNodeChecked++;
        node.Checked = state == CheckState.Checked;
        node.IsIndeterminate = state == CheckState.Indeterminate;
        lockNodeChecked--;
    }

    /// <summary>
    /// Occurs when interval checked.
    /// </summary>
    public event TreeViewEventHandler NodeChecked
    {
        // Handlers live in the component's shared Events list, so no delegate field is needed.
        add { Events.AddHandler(nodeChecked, value); }
        remove { Events.RemoveHandler(nodeChecked, value); }
    }

    /// <inheritdoc/>
    protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
    {
        if (e.Node is FilterTreeNode node)
        {
            // Materializes children before the base expands the node; OnAfterCollapse compacts
            // them again after a collapse.
            node.EnsureCompactedNodes();
        }
        base.OnBeforeExpand(e);
    }

    /// <inheritdoc/>
    protected override void OnAfterCollapse(TreeViewEventArgs e)
    {
        base.OnAfterCollapse(e);
        if (e.Node is FilterTreeNode node)
        {
            node.CompactNodes();
        }
    }

    /// <inheritdoc/>
    protected override void OnBeforeCheck(TreeViewCancelEventArgs e)
    {
        // Returning before the base call suppresses the BeforeCheck event for programmatic
        // changes. e.Cancel is left untouched, so the check still goes ahead.
        if (lockNodeChecked > 0)
        {
            return;
        }

        base.OnBeforeCheck(e);
    }

    /// <summary>
    /// Raises the <see cref="NodeChecked"/> event.
    /// </summary>
    /// <param name="e">A <see cref="TreeViewEventArgs"/> that contains the event data. </param>
    protected virtual void OnNodeChecked(TreeViewEventArgs e)
    {
        if (lockNodeChecked > 0)
        {
            return;
        }

        // Reads the combined delegate from Events at raise time, so handlers added or removed
        // earlier take effect.
        var eh = Events[nodeChecked] as TreeViewEventHandler;
        eh?.Invoke(this, e);
    }

    #region Internal Methods
    internal void SetCheckStateInternal(FilterTreeNode node, IReadOnlyCollection<Interval<DateTime>> intervals)
    {
        // Instance wrappers pass the tree's own lockNodeChecked, so changes made through them
        // raise no NodeChecked.
        SetCheckStateInternal(node, intervals, ref lockNodeChecked);
    }

    internal void SetCheckStateInternal(FilterTreeNode node, IReadOnlyCollection<Interval<DateOnly>> intervals)
    {
        SetCheckStateInternal(node, intervals, ref lockNodeChecked);
    }

    internal void SetCheckStateInternal(FilterTreeNode node, IReadOnlyCollection<Interval<TimeSpan>> intervals)
    {
        SetCheckStateInternal(node, intervals, ref lockNodeChecked);
    }

    internal void SetCheckStateInternal(FilterTreeNode node, IReadOnlyCollection<Interval<TimeOnly>> intervals)
    {
        SetCheckStateInternal(node, intervals, ref lockNodeChecked);
    }

    internal void SetCheckStateInternal(FilterTreeNode node, CheckState state)
    {
        SetCheckStateInternal(node, state, ref lockNodeChecked);
    }
    #endregion

    static bool IsNullOrDBNull(object? value) => value is null || value is DBNull;

    static bool IsNotLoaded(object? value) => value is NotLoadedObject;

    /// <summary>
    /// Walks the values in their given order. NotLoadedObject entries are skipped, and each null or
    /// DBNull adds its own node labelled emptyName. A new year node starts whenever the year
    /// differs from the current year node's Value, so [2023-05-01, 2024-01-02, 2023-06-01] gives
    /// two 2023 nodes. A null entry does not reset yearNode: [2024-01-01, null, 2024-01-02] yields
    /// the 2024 node (holding both days) and then the empty node.
    /// </summary>
    static FilterTreeNode[] GenerateTreeCore(CultureInfo culture, object[] dates, IReadOnlyCollection<Interval<DateTime>> intervals, string emptyName)
    {
        IList<FilterTreeNode> result = new List<FilterTreeNode>();
        FilterTreeNode? yearNode = null;
        FilterTreeNode? monthNode = null;
        for (int i = 0; i < dates.Length; i++)
        {
            object o = dates[i];
            if (IsNotLoaded(o))
            {
                continue;
            }
            if (IsNullOrDBNull(o))
            {
                var interval = DateInterval.Empty;
                FilterTreeNode separatorNode = new FilterTreeNode(null, emptyName, interval);
                result.Add(separatorNode);
                continue;
            }
            DateTime date = (DateTime)o;
            if (yearNode is null || !object.Equals(date.Year, yearNode.Value))
            {
                string year = date.Year.ToString();
                var yearInterval = new YearInterval(new DateTime(date.Year, 1, 1));
                yearNode = new FilterTreeNode(date.Year, year, yearInterval);
                result.Add(yearNode);
                monthNode = null;
            }

            if (monthNode is null || !object.Equals(date.Month, monthNode.Value))
            {
                // monthNode was reset on a year change, so a new year always starts a new month
                // node. The captured culture is passed for month formatting.
                monthNode = yearNode.AddMonth(culture, date);
            }
            monthNode.AddDay(date);
        }

        // The nodes are not attached to any tree yet and are built on the worker thread, so a
        // local counter satisfies the ref parameter without touching the control's state.
        int lockCounter = 0;
        for (int i = 0; i < result.Count; i++)
        {
            SetCheckStateInternal(result[i], intervals, ref lockCounter);
        }

        return result.ToArray();
    }

    static FilterTreeNode[] GenerateTreeCore(CultureInfo culture, object[] dates, IReadOnlyCollection<Interval<DateOnly>> intervals, string emptyName)
    {
        IList<FilterTreeNode> result = new List<FilterTreeNode>();
        FilterTreeNode? yearNode = null;
        FilterTreeNode? monthNode = null;
        for (int i = 0; i < dates.Length; i++)
        {
            object o = dates[i];
            if (IsNotLoaded(o))
            {
                continue;
            }
            if (IsNullOrDBNull(o))
            {
                var interval = DateInterval.Empty;
                FilterTreeNode separatorNode = new FilterTreeNode(null, emptyName, interval);
                result.Add(separatorNode);
                continue;
            }
            DateOnly date = (DateOnly)o;
            if (yearNode is null || !object.Equals(date.Year, yearNode.Value))
            {
                string year = date.Year.ToString();
                var yearInterval = new DateOnlyYearInterval(new DateOnly(date.Year, 1, 1));
                yearNode = new FilterTreeNode(date.Year, year, yearInterval);
                result.Add(yearNode);
                monthNode = null;
            }

            if (monthNode is null || !object.Equals(date.Month, monthNode.Value))
            {
                monthNode = yearNode.AddMonth(culture, date);
            }
            monthNode.AddDay(date);
        }

        int lockCounter = 0;
        for (int i = 0; i < result.Count; i++)
        {
            SetCheckStateInternal(result[i], intervals, ref lockCounter);
        }

        return result.ToArray();
    }

    /// <summary>
    /// Groups spans as days, hours, minutes, with seconds as leaves. A change at one level clears
    /// the level below, so 1.02:03:04 followed by 1.03:03:05 starts a new hours node and a new
    /// minutes node under the same days node.
    /// </summary>
    static FilterTreeNode[] GenerateTreeCore(object[] durations, IReadOnlyCollection<Interval<TimeSpan>> intervals, string emptyName)
    {
        IList<FilterTreeNode> result = new List<FilterTreeNode>();
        FilterTreeNode? daysNode = null;
        FilterTreeNode? hoursNode = null;
        FilterTreeNode? minutesNode = null;
        for (int i = 0; i < durations.Length; i++)
        {
            object o = durations[i];
            if (IsNotLoaded(o))
            {
                continue;
            }
            if (IsNullOrDBNull(o))
            {
                var interval = DurationInterval.Empty;
                FilterTreeNode separatorNode = new FilterTreeNode(null, emptyName, interval);
                result.Add(separatorNode);
                continue;
            }
            TimeSpan duration = (TimeSpan)o;
            if (daysNode is null || !object.Equals(duration.Days, daysNode.Value))
            {
                // The top-level label is the fixed text "Days:" plus the day count, for example
                // "Days:1".
                string days = "Days:" + duration.Days.ToString();
                var daysInterval = new DaysInterval(duration);

                daysNode = new FilterTreeNode(duration.Days, days, daysInterval);
                result.Add(daysNode);
                hoursNode = null;
            }

            if (hoursNode is null || !object.Equals(duration.Hours, hoursNode.Value))
            {
                hoursNode = daysNode.AddHours(duration);
                minutesNode = null;
            }

            if (minutesNode is null || !object.Equals(duration.Minutes, minutesNode.Value))
            {
                minutesNode = hoursNode.AddMinutes(duration);
            }
            minutesNode.AddSeconds(duration);
        }

        int lockCounter = 0;
        for (int i = 0; i < result.Count; i++)
        {
            SetCheckStateInternal(result[i], intervals, ref lockCounter);
        }

        return result.ToArray();
    }

    /// <summary>
    /// Same grouping as the TimeSpan overload, but daysNode holds nodes keyed by Hour, hoursNode by
    /// Minute and minutesNode by Second, with milliseconds added as leaves. Empty values use
    /// DurationInterval.Empty here too.
    /// </summary>
    static FilterTreeNode[] GenerateTreeCore(object[] durations, IReadOnlyCollection<Interval<TimeOnly>> intervals, string emptyName)
    {
        IList<FilterTreeNode> result = new List<FilterTreeNode>();
        FilterTreeNode? daysNode = null;
        FilterTreeNode? hoursNode = null;
        FilterTreeNode? minutesNode = null;
        for (int i = 0; i < durations.Length; i++)
        {
            object o = durations[i];
            if (IsNotLoaded(o))
            {
                continue;
            }
            if (IsNullOrDBNull(o))
            {
                var interval = DurationInterval.Empty;
                FilterTreeNode separatorNode = new FilterTreeNode(null, emptyName, interval);
                result.Add(separatorNode);
                continue;
            }
            TimeOnly duration = (TimeOnly)o;
            if (daysNode is null || !object.Equals(duration.Hour, daysNode.Value))
            {
                var daysInterval = new TimeIntervalHour(duration);

                daysNode = new FilterTreeNode(duration.Hour, duration.Hour.ToString(), daysInterval);
                result.Add(daysNode);
                hoursNode = null;
            }

            if (hoursNode is null || !object.Equals(duration.Minute, hoursNode.Value))
            {
                hoursNode = daysNode.AddMinute(duration);
                minutesNode = null;
            }

            if (minutesNode is null || !object.Equals(duration.Second, minutesNode.Value))
            {
                minutesNode = hoursNode.AddSecond(duration);
            }
            minutesNode.AddMillisecond(duration);
        }

        int lockCounter = 0;
        for (int i = 0; i < result.Count; i++)
        {
            SetCheckStateInternal(result[i], intervals, ref lockCounter);
        }

        return result.ToArray();
    }

    /// <summary>
    /// Gets date time intervals.
    /// </summary>
    public IReadOnlyCollection<Interval<DateTime>> GetDateTimeIntervals()
    {
        // Reads only what is in Nodes, so top-level nodes hidden by the search filter contribute
        // nothing. ToArray snapshots the lazy sequence.
        return GetIntervals<DateTime>(Nodes.OfType<FilterTreeNode>()).ToArray();
    }

    /// <summary>
    /// Gets date-only intervals.
    /// </summary>
    public IReadOnlyCollection<Interval<DateOnly>> GetDateOnlyIntervals()
    {
        return GetIntervals<DateOnly>(Nodes.OfType<FilterTreeNode>()).ToArray();
    }

    /// <summary>
    /// Gets time-span intervals.
    /// </summary>
    public IReadOnlyCollection<Interval<TimeSpan>> GetTimeSpanIntervals()
    {
        return GetIntervals<TimeSpan>(Nodes.OfType<FilterTreeNode>()).ToArray();
    }

    /// <summary>
    /// Gets time-only intervals.
    /// </summary>
    public IReadOnlyCollection<Interval<TimeOnly>> GetTimeOnlyIntervals()
    {
        return GetIntervals<TimeOnly>(Nodes.OfType<FilterTreeNode>()).ToArray();
    }

    /// <summary>
    /// If any checked node holds a TreeShowAllElement, the sequence is empty. Otherwise checked
    /// nodes yield their Tag via as, so a Tag of another type yields null. Indeterminate nodes
    /// recurse into GetNodes(), and unchecked ones are skipped. Example: an indeterminate 2024 node
    /// with only March checked yields just March's interval.
    /// </summary>
    static IEnumerable<Interval<T>> GetIntervals<T>(IEnumerable<FilterTreeNode> nodes)
        where T : struct
    {
        bool isAll = nodes.Any(n => n.Value is TreeShowAllElement && n.CheckState == CheckState.Checked);
        if (isAll)
        {
            yield break;
        }

        foreach (FilterTreeNode nm in nodes)
        {
            if (nm.CheckState == CheckState.Checked)
            {
                yield return nm.Tag as Interval<T>;
            }
            if (nm.CheckState == CheckState.Indeterminate)
            {
                IEnumerable<Interval<T>> childNodes = GetIntervals<T>(nm.GetNodes());
                foreach (var child in childNodes)
                {
                    yield return child;
                }
            }
        }
    }

    /// <summary>
    /// Adds nothing to the base provider; it only gives the tree its own provider type.
    /// </summary>
    class SearchProvider : DXTreeView.DXTreeViewSearchControlProvider
    {
        public SearchProvider(FilterTreeControl tree) : base(tree) { }
    }

    /// <inheritdoc/>
    protected override SearchControlProviderBase CreateSearchProviderCore()
    => new SearchProvider(this);

    /// <inheritdoc/>
    protected override void ApplyItemsFilter(CriteriaOperator criteriaOperator)
    {
        // When filtering is not allowed or the control is going away, the stored predicate is
        // cleared so a later GenerateTree shows everything. Nodes is left as it is.
        if (!CanFilterItems || Disposing || IsDisposed)
        {
            searchPredicate = null;
            return;
        }
        BeginUpdate();
        // Stored before filtering so a tree generated later reuses the same predicate.
        searchPredicate = criteriaOperator.ToPredicate<TreeNode>(searchDescriptor);
        FilterNodes(searchPredicate);
        EndUpdate();
    }

    private void FilterNodes(Func<TreeNode, bool> predicate)
    {
        // Rebuilds Nodes from scratch in a fixed order: the show-all node first if it passes, then
        // the data nodes in generation order. The predicate may be null and is passed to
        // ApplyFilter as is.
        Nodes.Clear();
        if (showAllNode != null &&
            showAllNode.ApplyFilter(predicate))
        {
            Nodes.Add(showAllNode);
        }

        // Before the first generation finishes, only the show-all node can appear.
        if (dataNodes is null)
        {
            return;
        }

        for (int i = 0; i < dataNodes.Length; i++)
        {
            if (dataNodes[i].ApplyFilter(predicate))
            {
                Nodes.Add(dataNodes[i]);
            }
        }
    }

    /// <summary>
    /// Gets the border painter control.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [System.ComponentModel.Browsable(false)]
    public new BorderPainter BorderPainter { get => base.BorderPainter; }

    internal int VisibleNodeCount
    {
        get
        {
            int result = 0;
            // Each top-level node counts as 1 plus its GetNodesCount(). For example, a year node
            // whose GetNodesCount() is 3 adds 4. Expansion state is not considered.
            foreach (FilterTreeNode n in Nodes)
            {
                result += n.GetNodesCount() + 1;
            }
            return result;
        }
    }

    /// <inheritdoc/>
    protected internal new ScaleHelper ScaleDPI { get => base.ScaleDPI; }
}
