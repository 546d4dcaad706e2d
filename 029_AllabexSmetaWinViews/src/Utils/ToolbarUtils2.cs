/*
 * Extension methods on an Infragistics toolbars manager that show or hide tools by key, remove
 * tools, append a new docked toolbar, insert button tools and build preset groups of buttons for
 * marking, collapsing and expanding, and moving items up or down. When a tool's Tag holds a
 * navigation-item node, HideTools also updates that node's access mask to match the tool's
 * visibility. The preset builders rely on helper extensions from the core utilities, such as
 * CreateButtonTool, CreatePopupTool and SetShortcut. HideTools and RemoveTools skip keys the
 * manager does not contain.
 */
using Infragistics.Shared;
using Infragistics.Win.UltraWinToolbars;
using Allabex.Core.WinViews.Utils;
using System.Linq;
using System.Windows.Forms;

namespace Allabex.Smeta.WinViews.Utils
{
    public static class ToolbarUtils2
    {
        /// <summary>
        /// A null manager or null key array makes this a no-op. Each existing tool gets Visible =
        /// !hide, so hide = true hides it and false shows it.
        /// </summary>
        public static void HideTools(this UltraToolbarsManager ultraToolbarsManager, bool hide, params string[] tools)
        {
            if (ultraToolbarsManager == null || tools == null)
                return;

            foreach (var i in from key in tools
                              where ultraToolbarsManager.Tools.Exists(key)
                              select key)
            {
                ultraToolbarsManager.Tools[i].SharedProps.Visible = !hide;

                var node = ultraToolbarsManager.Tools[i].Tag as Core.Tree.INode<Core.DomainObjects.Nodes.INavigationItem>;
                if (node == null)
                    continue;

                if (hide)
                {
                    // VisibleNode is cleared before HiddenNode is set, so this branch leaves
                    // exactly one of the two flags set and other mask bits unchanged; the else
                    // branch does the reverse.
                    node.Data.Mask &= ~Core.DomainObjects.Nodes.AccessMask.VisibleNode;
                    node.Data.Mask |= Core.DomainObjects.Nodes.AccessMask.HiddenNode;
                }
                else
                {
                    node.Data.Mask |= Core.DomainObjects.Nodes.AccessMask.VisibleNode;
                    node.Data.Mask &= ~Core.DomainObjects.Nodes.AccessMask.HiddenNode;
                }
            }
        }
        /// <summary>
        /// Each key present in the manager's Tools collection is removed from that collection, and
        /// missing keys are ignored.
        /// </summary>
        public static void RemoveTools(this UltraToolbarsManager toolbarsManager, params string[] tools)
        {
            foreach (var tool in from tool in tools
                                 where toolbarsManager.Tools.Exists(tool)
                                 select tool)
                toolbarsManager.Tools.Remove(toolbarsManager.Tools[tool]);
        }
        /// <summary>
        /// If a toolbar with this key already exists, it is returned unchanged and the other
        /// arguments are ignored.
        /// </summary>
        public static UltraToolbar AddToolbar(this UltraToolbarsManager ultraToolbarsManager, string key, string title, bool addNewRow)
        {
            if (ultraToolbarsManager.Toolbars.Exists(key))
                return ultraToolbarsManager.Toolbars[key];

            // The toolbar starts invisible, so the column query below does not count it even after
            // it has been added.
            UltraToolbar toolbar = new UltraToolbar(key)
            {
                Text = title,
                Visible = false
            };

            // This is the highest docked row among visible, non-floating toolbars. If there are
            // none, Max throws InvalidOperationException. Example: toolbars on rows 0 and 1 give
            // maxDockedRow = 1, so addNewRow places the new toolbar on row 2 at column 0.
            int maxDockedRow = (from t in ultraToolbarsManager.Toolbars where (t.Visible && t.DockedPosition != DockedPosition.Floating) select t.DockedRow).Max();
            ultraToolbarsManager.Toolbars.Add(toolbar);
            if (addNewRow)
            {
                toolbar.Reposition(DockedPosition.Top, maxDockedRow + 1, 0);
            }
            else
            {
                // This is the rightmost column in that last row. Example: columns 0 and 1 on row 1
                // put the new toolbar at row 1, column 2.
                int maxDockedColumn = (from t in ultraToolbarsManager.Toolbars
                                       where (t.Visible && t.DockedPosition != DockedPosition.Floating && t.DockedRow == maxDockedRow)
                                       select t.DockedColumn).Max();
                toolbar.Reposition(DockedPosition.Top, maxDockedRow, maxDockedColumn + 1);
            }

            // The toolbar is shown only after it has been positioned, and users can neither
            // customize nor hide it.
            toolbar.Visible = true;
            toolbar.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            toolbar.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;

            return toolbar;
        }

        /// <summary>
        /// The same index sets the position in the manager's tool collection and, when
        /// addToFirstToolbar is true, in Toolbars[0]. fistInGroup marks that toolbar instance as
        /// the start of a group.
        /// </summary>
        public static ButtonTool InsertButtonTool(this UltraToolbarsManager ultraToolbarsManager, string code, string caption, string image, bool addToFirstToolbar, bool fistInGroup, int index)
        {
            var btnTool = new ButtonTool(code);
            btnTool.SharedProps.Caption = caption;
            btnTool.SetImage(image);
            ultraToolbarsManager.Tools.Insert(index, btnTool);

            if (addToFirstToolbar)
                ultraToolbarsManager.Toolbars[0].Tools.InsertTool(index, code).InstanceProps.IsFirstInGroup = fistInGroup;

            return btnTool;
        }

        /// <summary>
        /// Adds three tree-marking buttons: invert (Ctrl+A), mark children, and unmark all
        /// (Ctrl+U).
        /// </summary>
        public static void CreateTreeCheckedTools(this UltraToolbarsManager ultraToolbarsManager)
        {
            ultraToolbarsManager.CreateButtonTool("MARK", "Инверсия", "galka", true, true)
                                .SetShortcut(Shortcut.CtrlA);

            ultraToolbarsManager.CreateButtonTool("MARK_CHILD", "Отметить подчиненные", "child_mark", true, false);

            ultraToolbarsManager.CreateButtonTool("UNMARK", "Разметить все", "unmark", true, false)
                                .SetShortcut(Shortcut.CtrlU);
        }

        /// <summary>
        /// The COLLAPSE and EXPAND keys are fixed, and addToFirstToolbar is passed through
        /// unchanged.
        /// </summary>
        public static void CreateCollapseTools(this UltraToolbarsManager ultraToolbarsManager, bool addToFirstToolbar)
        {
            ultraToolbarsManager.CreateButtonTool("COLLAPSE", "Свернуть все", "treecollapse", addToFirstToolbar, true);
            ultraToolbarsManager.CreateButtonTool("EXPAND", "Развернуть все", "treeexpand", addToFirstToolbar, false);
        }

        public static void CreateUpDownTools(this UltraToolbarsManager ultraToolbarsManager, bool addToFirstToolbar)
        {
            ultraToolbarsManager.CreateButtonTool("UP", "Переместить вверх", "up", addToFirstToolbar, true);
            ultraToolbarsManager.CreateButtonTool("DOWN", "Переместить вниз", "down", addToFirstToolbar, false);
        }

        /// <summary>
        /// The five marking variants are created without being placed on a toolbar. They become the
        /// items of the MARK_INVERT popup on Toolbars[index], and UNMARK is then appended to that
        /// toolbar after the popup. Both MARK_INVERT2 and the popup are given Ctrl+A.
        /// </summary>
        public static void CreateGridCheckedTools(this UltraToolbarsManager ultraToolbarsManager, int index)
        {
            var markInvert2 = ultraToolbarsManager.CreateButtonTool("MARK_INVERT2", "Инверсия", "galka", false, false)
                .SetShortcut(Shortcut.CtrlA);
            // Bold is set in both the small and large appearances, so the item is bold at either
            // display size.
            markInvert2.SharedProps.AppearancesSmall.Appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
            markInvert2.SharedProps.AppearancesLarge.Appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;

            ultraToolbarsManager.CreateButtonTool("MARK_TOP", "С начала до текущей строки", null, false, false);

            ultraToolbarsManager.CreateButtonTool("MARK_ALL", "Отметить все", null, false, false);

            ultraToolbarsManager.CreateButtonTool("MARK_REST", "С текущей до конца", null, false, false);

            ultraToolbarsManager.CreateButtonTool("MARK_BETWEEN", "Между отмеченными", null, false, false);

            var bar = ultraToolbarsManager.Toolbars[index];

            ultraToolbarsManager.CreatePopupTool("MARK_INVERT", "Инверсия", "galka", true, index).SetShortcut(Shortcut.CtrlA)
                                .AddTools(new[] { "MARK_INVERT2", "MARK_TOP", "MARK_ALL", "MARK_REST", "MARK_BETWEEN" });

            var unmark = ultraToolbarsManager.CreateButtonTool("UNMARK", "Разметить все", "unmark", false, false)
                                .SetShortcut(Shortcut.CtrlU);
            bar.Tools.Add(unmark);
        }
    }
}
