/*
 * Supplies one set of delegates for each of three list-like controls (a tree list, a grid view and
 * an explorer-style view) so that shared code can run a type-to-find search on any of them the
 * same way. Each static Instance subscribes a per-character callback to the control's KeyPress
 * event and returns that handler, which the matching unsubscribe delegate later removes. The
 * start, step and stop delegates call the control's public members, or non-public ones through
 * IncrementalSearchHelper's reflection. The remaining two delegates read the text of the focused
 * item and decide which typed characters end a session.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using CYMENEX.XtraTreeList;
using CYMENEX.XtraTreeList.Nodes;
using CYMENEX.XtraGrid.Views.Grid;
using CYMENEX.XtraGrid.Views.Base;
using CYMENEX.XtraGrid.Views.WinExplorer;

namespace CYMENEX.XtraDialogs.Base.Controls {
    /// <summary>
    /// TKeyPressEventHandler is the delegate type that the create delegate returns and the
    /// unsubscribe delegate takes back, so the same instance can be both attached and detached.
    /// </summary>
    internal sealed class IncrementalSearchControlTraits<TControl, TKeyPressEventHandler> {
        public readonly Func<TControl, Action<char>, TKeyPressEventHandler> createKeyPressEventHandler;
        public readonly Action<TControl, TKeyPressEventHandler> unsubscribeKeyPressEventHandler;
        public readonly Func<TControl, string, bool> startIncrementalSearch;
        /// <summary>
        /// The bool argument is the search direction, passed on as "down" in every instance. The
        /// returned bool comes straight from the underlying search call.
        /// </summary>
        public readonly Func<TControl, string, bool, bool> doIncrementalSearch;
        public readonly Action<TControl> stopIncrementalSearch;
        public readonly Func<TControl, string> getFocusedNodeText;
        /// <summary>
        /// Returns true for a character that should end the current search. All three instances
        /// return true for anything that is not a letter or digit: ' ' or '.' ends it, while 'a' or
        /// '7' does not.
        /// </summary>
        public readonly Func<char, bool> terminateCurrentSession;

        public IncrementalSearchControlTraits(
            Func<TControl, Action<char>, TKeyPressEventHandler> createKeyPressEventHandler,
            Action<TControl, TKeyPressEventHandler> unsubscribeKeyPressEventHandler,
            Func<TControl, string, bool> startIncrementalSearch,
            Func<TControl, string, bool, bool> doIncrementalSearch,
            Action<TControl> stopIncrementalSearch,
            Func<TControl, string> getFocusedNodeText,
            Func<char, bool> terminateCurrentSession
        ) {
            this.createKeyPressEventHandler = createKeyPressEventHandler;
            this.unsubscribeKeyPressEventHandler = unsubscribeKeyPressEventHandler;
            this.startIncrementalSearch = startIncrementalSearch;
            this.doIncrementalSearch = doIncrementalSearch;
            this.stopIncrementalSearch = stopIncrementalSearch;
            this.getFocusedNodeText = getFocusedNodeText;
            this.terminateCurrentSession = terminateCurrentSession;
        }
    }

    internal static class TreeListIncrementalSearchTraits {
        public static IncrementalSearchControlTraits<TreeList, KeyPressEventHandler> Instance = new IncrementalSearchControlTraits<TreeList, KeyPressEventHandler>(
            (control, action) => {
                // Only KeyChar is forwarded. Removing a newly built but equivalent lambda would
                // not detach this one, so the returned instance must be kept for unsubscribing.
                KeyPressEventHandler handler = (o, args) => action(args.KeyChar);
                control.KeyPress += handler;
                return handler;
            },
            (control, handler) => control.KeyPress -= handler,
            (control, str) => IncrementalSearchHelper.StartIncrementalSearch(control, str),
            (control, str, down) => control.DoIncrementalSearch(down),
            (control) => control.StopIncrementalSearch(),
            (control) => control.FocusedNode[control.FocusedColumn].ToString(),
            (symbol) => !char.IsLetterOrDigit(symbol)
            );
    }

    internal static class GridViewIncrementalSearchTraits {
        public static IncrementalSearchControlTraits<GridView, KeyPressEventHandler> Instance = new IncrementalSearchControlTraits<GridView, KeyPressEventHandler>(
            (control, action) => {
                KeyPressEventHandler handler = (o, args) => action(args.KeyChar);
                control.KeyPress += handler;
                return handler;
            },
            (view, handler) => view.KeyPress -= handler,
            (view, str) => {
                // Starting only moves focus to the "Name" column, so the later searches and the
                // text reads work on that column. It always returns false.
                view.FocusedColumn = view.Columns.ColumnByFieldName("Name");
                return false;
            },
            (view, str, down) => {
                // Calls a non-public method with three arguments: the typed text, a predicate that
                // accepts every row, and a factory that builds FindRowArgs starting at the focused
                // row and column in the requested direction. The factory reads the captured view
                // rather than its own parameter.
                bool res = IncrementalSearchHelper.DoIncrementalSearch(view, new object[] { str, new Func<GridView, string, bool>((gv, s) => true), new Func<GridView, string, FindRowArgs>((v, s) => {
                    return new FindRowArgs(view.FocusedRowHandle, view.FocusedColumn, s, true, down, true);
                }) }); ;

                // After the search has moved focus, the selection is reduced to just the focused
                // row. Begin/EndSelection group the clear and the select into one change.
                view.BeginSelection();
                view.ClearSelection();
                view.SelectRow(view.FocusedRowHandle);
                view.EndSelection();

                return res;
            },
            (view) => view.StopIncrementalSearch(),
            (view) => view.GetFocusedRowCellDisplayText("Name"),
            (symbol) => !char.IsLetterOrDigit(symbol)
            );
    }

    internal static class WinExplorerViewIncrementalSearchTraits {
        public static IncrementalSearchControlTraits<WinExplorerView, KeyPressEventHandler> Instance = new IncrementalSearchControlTraits<WinExplorerView, KeyPressEventHandler>(
            (control, action) => {
                KeyPressEventHandler handler = (o, args) => action(args.KeyChar);
                control.KeyPress += handler;
                return handler;
            },
            (view, handler) => view.KeyPress -= handler,
            (view, str) => {
                view.FocusedColumn = view.Columns.ColumnByFieldName("Name");
                // Unlike the grid view, this view also has its non-public start method invoked,
                // after the "Name" column is focused.
                IncrementalSearchHelper.StarIncrementalSearch(view);
                return false;
            },
            (view, str, down) => {
                bool res = IncrementalSearchHelper.DoIncrementalSearch(view, new object[] { str, new Func<WinExplorerView, string, bool>((gv, s) => true), new Func<WinExplorerView, string, FindRowArgs>((v, s) => {
                    return new FindRowArgs(view.FocusedRowHandle, view.FocusedColumn, s, true, down, true);
                }) });

                view.BeginSelection();
                view.ClearSelection();
                view.SelectRow(view.FocusedRowHandle);
                view.EndSelection();

                return res;
            },
            (view) => IncrementalSearchHelper.StopIncrementalSearch(view),
            (view) => view.GetFocusedRowCellDisplayText("Name"),
            (symbol) => !char.IsLetterOrDigit(symbol)
            );
    }

    internal static class IncrementalSearchHelper {
        /// <summary>
        /// Each MethodInfo is resolved once, by name, when the class is first used, and then reused
        /// for every call.
        /// </summary>
        private static MethodInfo doGridViewIncrementalSearchMethodInfo = typeof(GridView).GetMethod("DoIncrementalSearchInternal", BindingFlags.NonPublic | BindingFlags.Instance);
        private static MethodInfo doWinExplorerViewIncrementalSearchMethodInfo = typeof(WinExplorerView).GetMethod("DoIncrementalSearchInternal", BindingFlags.NonPublic | BindingFlags.Instance);
        private static MethodInfo stopWinExplorerViewIncrementalSearchMethodInfo = typeof(WinExplorerView).GetMethod("StopIncrementalSearch", BindingFlags.NonPublic | BindingFlags.Instance);
        private static MethodInfo startWinExplorerViewIncrementalSearchMethodInfo = typeof(WinExplorerView).GetMethod("StartIncrementalSearch", BindingFlags.NonPublic | BindingFlags.Instance);

        public static bool DoIncrementalSearch(GridView view, object[] args) {
            // The boxed result of the invoked method is unboxed to bool.
            return (bool)doGridViewIncrementalSearchMethodInfo.Invoke(view, args);
        }
        public static bool DoIncrementalSearch(WinExplorerView view, object[] args) {
            return (bool)doWinExplorerViewIncrementalSearchMethodInfo.Invoke(view, args);
        }
        public static void StarIncrementalSearch(WinExplorerView view) {
            startWinExplorerViewIncrementalSearchMethodInfo.Invoke(view, null);
        }
        public static void StopIncrementalSearch(WinExplorerView view) {
            stopWinExplorerViewIncrementalSearchMethodInfo.Invoke(view, null);
        }

        public static bool StartIncrementalSearch(TreeList treeList, string text) {
            // Sets the non-public instance field incrementalSearchIgnoreStartNode to true on this
            // tree list before the search starts.
            typeof(TreeList)
            .GetField("incrementalSearchIgnoreStartNode", BindingFlags.NonPublic | BindingFlags.Instance)
            .SetValue(treeList, true);
            // The focused node is captured before the search so the method returns true only when
            // StartIncrementalSearch moved focus to a different node.
            TreeListNode prevFocusedNode = treeList.FocusedNode;
            treeList.StartIncrementalSearch(text);
            return (prevFocusedNode != treeList.FocusedNode);
        }
    }
}
