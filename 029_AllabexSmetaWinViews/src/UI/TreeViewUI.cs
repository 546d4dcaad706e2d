/*
 * Shows a hierarchical outcome in an UltraTree and lets the user browse it, pick records from it
 * or add new ones. Each tree node keeps its `INode<TreeItem>` in `Tag`, and most logic reads node
 * data back from there. `Draw` stores the view state, hooks up handlers, builds the nodes,
 * activates a starting node, then adds toolbar tools and the search panel. An activation goes from
 * `tree_AfterActivate` to `FireActivate`: in composite mode that raises `ActivateNode` with link
 * lists, and in single-select mode it can close the view with OK. Children load lazily through
 * `LoadSubTree`, and server search goes out through `ServerSearch`. The presenter answers through
 * `ActivateNodeByLink`, `BuildSubNodesAndActivateNode` and `SearchCompleted`.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinToolbars;
using Allabex.Core.Collections;
using Allabex.Core.Data;
using Allabex.Core.DomainModels;
using Allabex.Core.DomainModels.Dictionary;
using Allabex.Core.DomainModels.Documents;
using Allabex.Core.DomainObjects;
using Allabex.Core.DomainObjects.Nodes;
using Allabex.Core.DomainObjects.OutcomeFilters;
using Allabex.Core.DomainObjects.OutcomeIdentifiers;
using Allabex.Core.ResourceProvider;
using Allabex.Core.Tree;
using Allabex.Core.Utils;
using Allabex.Core.Views;
using Allabex.Core.Views.UI;
using Allabex.Core.Views.UI.Abstract;
using Allabex.Core.Views.Events;
using Allabex.Core.Views.Objects;
using Allabex.Core.Views.ViewStates;
using Allabex.Core.WinViews.Abstract;
using Allabex.Core.WinViews.Abstract.WinHostContainer;
using Allabex.Core.WinViews.UI;
using Allabex.Core.WinViews.Utils;
using Allabex.Smeta.DomainModels.Documents;
using Allabex.Smeta.DomainObjects.Items;
using Allabex.Utilities.Serialization;
using Allabex.Smeta.Views.UI;
using Allabex.Smeta.WinViews.Forms;
using Allabex.Smeta.WinViews.Utils;
using Allabex.Core.WinViews.Controls;
using Allabex.Smeta.DomainObjects.Outcomes;
using TreeUtils = Allabex.Core.WinViews.Utils.TreeUtils;
using TreeViewUtils = Allabex.Smeta.WinViews.Utils.TreeUtils;
using ToolbarEventArgs = Allabex.Core.Views.Events.ToolbarEventArgs;

namespace Allabex.Smeta.WinViews.UI
{
    /// <summary>
    /// Представления дерева
    /// </summary>
    public partial class TreeViewUI : BaseDocumentEditView, ITreeView
    {
        /// <summary>
        /// Created on first access through `MainToolbar` and cached. `TextWidth` reads this field
        /// directly, so it only works after `MainToolbar` has been used at least once.
        /// </summary>
        private UltraToolbarsManager m_toolbar = null;
        /// <summary>
        /// A hard cast, so a model whose `Outcome` is not a `TreeOutcome` throws
        /// `InvalidCastException` on the first use of `Data`.
        /// </summary>
        private TreeOutcome Data => (TreeOutcome)Model.Outcome;
        private DocumentListIdentifier Identifier => (DocumentListIdentifier) Model.OutcomeIdentifier;
        private IDocumentModel OutcomeInfoData => (IDocumentModel)Model;

        /// <summary>
        /// The view mode comes only from the entity ID string: "TREE_SELECT" is single selection
        /// and "COMPOSITE_TREE_SELECT" is composite selection. `IsCompositeTree` is true for both
        /// composite codes, so a composite select view is both composite and selecting.
        /// </summary>
        private bool IsSingleSelecting => Model.EntityID.Value == "TREE_SELECT";
        private bool IsCompositeSelecting => Model.EntityID.Value == "COMPOSITE_TREE_SELECT";
        private bool IsSelecting => IsSingleSelecting || IsCompositeSelecting;
        private bool IsCompositeTree => Model.EntityID.Value == "COMPOSITE_TREE" || Model.EntityID.Value == "COMPOSITE_TREE_SELECT";
        /// <summary>
        /// Converts the outcome to a `DataTable` twice on every evaluation. It is true only when
        /// both the `DICT_LINE_ID` and `DICT_OBJECT` columns are present; `Draw` then suppresses
        /// the add-record tools and the check tools.
        /// </summary>
        private bool IsDynamicTree => ((RelationalOutcome)Data).ToDataTable().Columns.Contains("DICT_LINE_ID") && ((RelationalOutcome)Data).ToDataTable().Columns.Contains("DICT_OBJECT");
        /// <summary>
        /// Created in `ConfigureSearch` at the end of `Draw`, and null before that or when `Draw`
        /// returns early. `RunSearchDB` and `tree_KeyDown` dereference it without a check, so they
        /// need it to exist.
        /// </summary>
        private TextBoxTool m_textBoxTool;
        private NodeSearcher m_nodeSearcher;
        /// <summary>
        /// Built in `Configure`. `AddNode` and `toolbar_ToolClick` overwrite the parameters of its
        /// first function before each add, so this one instance is reused for every add.
        /// </summary>
        private ControlSchema2 m_schemaEdit;
        /// <summary>
        /// Non-null only while a server search result form is open. `SearchCompleted` uses it to
        /// avoid opening a second form.
        /// </summary>
        private FormSelect m_searchForm;
        /// <summary>
        /// The last position of the closed search form, reused as the location of the next one. The
        /// default point (0,0) means the form is centred on screen.
        /// </summary>
        private Point m_locationFormSearch;
        private IViewState m_viewState;
        private DictionaryArguments m_dictionaryArguments;
        /// <summary>
        /// Set by `ConfigureLinks` on each composite activation. `UpdateView` uses these two links
        /// to re-activate the same node, or failing that the node visible above it, after a
        /// rebuild.
        /// </summary>
        private int m_activeLink;
        private int m_previousActiveLink;
        /// <summary>
        /// Written in `BeforeActivate`, so it always holds the node that was active before the
        /// latest activation. `ActivatePreviousNode` uses it to undo an activation.
        /// </summary>
        private UltraTreeNode m_previousNode;
        private string m_rightObjectCode = null;

        /// <summary>
        /// Maps the active node to a row index in the outcome table by matching the close-code
        /// column. For example, with close code "LINK" and a node row whose LINK is 42, the filter
        /// is "LINK=42" and the index of the first matching row is returned. It returns -1 when no
        /// node is active or no row matches.
        /// </summary>
        public override int GetActiveRowIndex()
        {
            if (MainTree.ActiveNode == null || GetNodeData(MainTree.ActiveNode) == null)
                return -1;
            var nodeData = GetNodeData(MainTree.ActiveNode).Data.DataRow;
            var field = OutcomeInfoData.DocumentSettings.CloseCode;
            var rows = ((RelationalOutcome)Data).ToDataTable().Select($"{field}={nodeData[field]}");
            return rows.Length == 0 ? -1 : ((RelationalOutcome)Data).ToDataTable().Rows.IndexOf(rows[0]);
        }

        /// <summary>
        /// Prefixes a tool code with the entity ID, e.g. "TREE_SELECT" and "BUTTON_EDIT" give
        /// "TREE_SELECT_BUTTON_EDIT". This is why other code matches toolbar keys with
        /// `EndsWith("_BUTTON_NEW")` rather than equality.
        /// </summary>
        private string GetToolCode(string toolCode)
        {
            return Model.EntityID.Value + "_" + toolCode;
        }

        public override UltraToolbarsManager UltraToolbarsManager => MainToolbar;

        #region ITreeView

        //ITreeView: региструется событие LoadSubTree
        public event ViewEventHandler<ITreeView, LoadSubTreeEventArgs> LoadSubTree;
        //ITreeView: региструется событие ActivateNode
        public event ViewEventHandler<ITreeView, ActivateNodeEventArgs> ActivateNode;
        /// <summary>
        /// Raised by `RunSearchDB`. The results come back through `SearchCompleted`.
        /// </summary>
        public event ViewEventHandler<ITreeView, ServerSearchEventArgs> ServerSearch;

        /// <summary>
        /// Opens the result form only if none is open. Results that arrive while a form is already
        /// shown are dropped, and the open form keeps its old rows.
        /// </summary>
        public void SearchCompleted(DataTable dataTable, string searchText)
        {
            if (m_searchForm == null)
            {
                // The form is modeless and owned by this view. Its buttons are wired here rather
                // than given dialog results, so choosing a row never closes the form by itself.
                m_searchForm = GetFormSelect(dataTable, searchText, IsSelecting, m_locationFormSearch);
                m_searchForm.Show(this);

                m_searchForm.Grid.DoubleClickCell += new DoubleClickCellEventHandler(grid_DoubleClickCell);
                m_searchForm.ButtonChoose.Click += buttonChoose_Click;
                m_searchForm.ButtonOK.Click += buttonOK_Click;
                m_searchForm.FormClosed += searchForm_FormClosed;
            }
        }

        /// <summary>
        /// Builds the result form with captions for the four node columns. The OK button is
        /// relabelled "Перейти" and given no dialog result, and double-click closing, the accept
        /// button and exit are all turned off. The form therefore stays open until it is closed
        /// explicitly, for example by `FireActivate` after a selection.
        /// </summary>
        public static FormSelect GetFormSelect(DataTable dataTable, string searchText, bool isSelecting, Point locationFormSearch)
        {
            var form = new FormSelect(dataTable,
                new Dictionary<string, string>()
                {
                    {"NODE_CODE", "Код"},
                    {"NODE_TITLE", "Наименование"},
                    {"NODE_PATH", "Путь"},
                    {"NODE_UM", "Ед.измерения"}
                }, null, false)
            {
                // The Choose button is shown only in selection mode. `grid_DoubleClickCell` reads
                // this visibility back as its selecting flag.
                ButtonChoose = { Visible = isSelecting },
                Text = $"Результат поиска по \"{searchText}\"",
                StartPosition = locationFormSearch == default(Point) 
                    ? FormStartPosition.CenterScreen 
                    : FormStartPosition.Manual,
                Location = locationFormSearch,
                DoubleClickClose = false,
                ButtonOK =
                {
                    DialogResult = DialogResult.None,
                    Text = "Перейти"
                },
                AcceptButton = null,
                AllowExit = false
            };

            return form;
        }

        //ITreeView: === Обработка нажатия кнопки "Выбрать"
        private void buttonChoose_Click(object sender, EventArgs e)
        {
            // The handler finds the form from the clicked control, so it does not depend on
            // `m_searchForm`. With isSelecting true, `FireActivate` may close the whole view once
            // the node is found.
            if (!(((Control)sender).FindForm() is FormSelect form))
                return;

            ActivateNodeByPath(form.Grid.ActiveCell, true);
        }
        //ITreeView: === Обработка нажатия кнопки "Перейти"
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Only navigates to the node; the view stays open because isSelecting is false.
            if (!(((Control)sender).FindForm() is FormSelect form))
                return;

            ActivateNodeByPath(form.Grid.ActiveCell, false);
        }
        //ITreeView: === Обработка закрытия формы с результатами поиска 
        private void searchForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Запоминаем позицию формы поиска
            m_locationFormSearch = ((Form)sender).Location;
            // The handler is removed and the field cleared, so the next `SearchCompleted` builds a
            // new form at the remembered location.
            m_searchForm.FormClosed -= searchForm_FormClosed;
            m_searchForm = null;
        }

        /// <summary>
        /// Runs in a fixed order: the search-box check, the folder guard, the base class, then
        /// writing the results into the dictionary arguments. Each guard cancels closing by setting
        /// `e.Cancel` and resetting `DialogResult` to None, so the dialog stays open.
        /// </summary>
        protected override async Task OnFormViewClosingAsync(FormClosingEventArgs e)
        {
            if (m_textBoxTool != null && m_textBoxTool.IsInEditMode && DialogResult == DialogResult.OK)
            {
                // When Enter is pressed in the search box, the accept button produces OK. This
                // branch turns that into a server search instead of closing. Execution does not
                // return here, so the checks below run with `DialogResult` already set to None.
                DialogResult = DialogResult.None;
                e.Cancel = true;
                RunSearchDB();
                await Task.CompletedTask;
            }
            // The folder guard applies only to single selection with a macros view state, when the
            // root data forbids folder selection and the object code is not one of the two exempt
            // codes. A folder is recognised by `ShowExpansionIndicator.Always`, which `UpdateNode`
            // sets for nodes with children.
            if (Identifier.ObjectCode != "PLAN_ACCOUNTS" && Identifier.ObjectCode != "DICTIONARY_GROUP_OKOF_LIST" && !CanSelectFolders && IsSingleSelecting && m_viewState is MacrosViewState)
            {
                if (DialogResult == DialogResult.OK)
                {
                    // In single-cell mode only the active node is checked; in the other modes
                    // every checked node is checked instead.
                    if (((MacrosViewState) m_viewState).Selection == Selection.SingleCell)
                    {
                            // При закрытии выбора записи, нельзя выбрать папку
                            if (MainTree.ActiveNode != null && MainTree.ActiveNode.Override.ShowExpansionIndicator == ShowExpansionIndicator.Always)
                            {
                                DialogResult = DialogResult.None;
                                e.Cancel = true;
                                return;
                            }
                    }
                    else // Любые другие способы выбора записи
                    {
                        // Проверяем все отмеченные записи - нет среди них папок
                        if (TreeUtils.FindCheckedNodes(MainTree, true).Any(ultraTreeNode => ultraTreeNode.Override.ShowExpansionIndicator == ShowExpansionIndicator.Always))
                        {
                            DialogResult = DialogResult.None;
                            e.Cancel = true;
                            return;
                        }
                    }
                }
            }

            // The base class may cancel closing as well. In that case the dictionary arguments are
            // left untouched.
            await base.OnFormViewClosingAsync(e);
            if (e.Cancel)
                return;

            // Writes the outcome back into the arguments object shared with the caller. Anything
            // other than OK sets `CancelNextPlugins` and clears `SelectedRecords`; OK fills them
            // from `GetSelectedRecords`.
            if (m_viewState is MacrosViewState && m_dictionaryArguments != null)
            {
                m_dictionaryArguments.CancelNextPlugins = DialogResult != DialogResult.OK;
                m_dictionaryArguments.SelectedRecords = m_dictionaryArguments.CancelNextPlugins ? null : GetSelectedRecords();
                m_dictionaryArguments.DictionaryCloseCode = OutcomeInfoData.DocumentSettings.CloseCode;
            }
        }
        //ITreeView: === Получение списка выбранных записей
        private List<Dictionary<string, object>> GetSelectedRecords()
        {
            // Collects the data rows of the selection: the active node's row in single-cell mode,
            // otherwise every checked node's row, plus the active node's row for
            // `CellAndCheckedValues`.
            List<Dictionary<string, object>> result = new List<Dictionary<string, object>>();
            Selection curSelection = ((MacrosViewState) m_viewState).Selection;
            if (curSelection == Selection.SingleCell)
            {
                if (MainTree.ActiveNode != null)
                    result.Add(GetNodeData(MainTree.ActiveNode).Data.DataRow);
            }
            else
            {
                List<UltraTreeNode> list = TreeUtils.FindCheckedNodes(MainTree, true);
                result.AddRange(list.Select(node => GetNodeData(node).Data.DataRow).Cast<Dictionary<string, object>>());
                if (curSelection == Selection.CellAndCheckedValues)
                    if (MainTree.ActiveNode != null)
                        result.Add(GetNodeData(MainTree.ActiveNode).Data.DataRow);
            }

            // The rows are the same objects that the nodes hold, so `Distinct` removes the active
            // row when it is also checked. The result is empty when no node is active or none is
            // checked.
            return result.Distinct().ToList();
        }

        /// <summary>
        /// Every node built by `UpdateNode` carries its `INode&lt;TreeItem&gt;` in `Tag`. The
        /// direct cast throws if a node without that tag is passed.
        /// </summary>
        static INode<TreeItem> GetNodeData(UltraTreeNode node)
        {
            return (INode<TreeItem>)node.Tag;
        }
        //ITreeView: === Обработка двойного клика по формам поиска
        private void grid_DoubleClickCell(object sender, DoubleClickCellEventArgs e)
        {
            // Uses the visibility of the Choose button, which is set only in selection mode, to
            // decide whether a double click selects or just navigates.
            ActivateNodeByPath(e.Cell, m_searchForm.ButtonChoose.Visible);
        }

        //ITreeView: Переход к узлу по открывающему пути в таблице alldict_tree
        private void ActivateNodeByPath(UltraGridCell cell, bool isSelecting)
        {
            // Clicks on header or other non-data cells are ignored.
            if (cell == null || !cell.IsDataCell)
                return;
            DataRow foundRow = GridUtils.GetDataRow(cell.Row);
            ActivateNodeByPath(foundRow, isSelecting);
        }
        /// <summary>
        /// Walks down the loaded nodes from the root, following the '#'-separated node links of
        /// `SEARCH_PATH`. For "10#20#30" with 10 and 20 loaded but 30 missing, `foundNode` is node
        /// 20 and `IndexOf(30)` is 2, so `Skip(1)` yields [20,30] and `LoadSubTree` is raised to
        /// load the rest. If the first link is missing, `Skip(-1)` keeps the whole list,
        /// `foundNode` stays null and only `FireActivate` runs.
        /// </summary>
        public void ActivateNodeByPath(DataRow foundRow, bool isSelecting)
        {
            if (foundRow == null)
                return;
            // получили массив id записей по переходу открывающего пути, без повторов (они могут быть)
            List<int> nodeLinks = foundRow["SEARCH_PATH"]
                .ToString().Split('#').Select(int.Parse).Distinct().ToList();
            // переходим по дереву от корня
            TreeNodesCollection curColl = MainTree.Nodes;
            UltraTreeNode foundNode = null;// текущий найденный
            List<int> notFoundNodes = new List<int>();

            // `int.Parse` throws on any non-numeric segment. `Distinct` keeps the first occurrence
            // of each repeated link, so the walk does not descend into the same node twice.
            foreach (int nodeLink in nodeLinks)
            {
                // ищем документ с таким id по нашей линии перехода
                var objList = curColl.OfType<UltraTreeNode>().Where(n => GetNodeData(n).Data.NodeLink == nodeLink);

                if (objList.Count() == 0)
                {
                    // объект не найден
                    notFoundNodes.AddRange(nodeLinks.Skip(nodeLinks.IndexOf(nodeLink) - 1));
                    break;
                }

                foundNode = objList.First();
                curColl = foundNode.Nodes;
            }

            // `AfterActivate` is detached while activating, so the handler does not fire a second,
            // default activation. The explicit `LoadSubTree` or `FireActivate` call below carries
            // the search's right link and selecting flag instead.
            MainTree.AfterActivate -= tree_AfterActivate;
            if (foundNode != null)
            {
                foundNode.Selected = false;
                // If the found node is already active, `ActiveNode` is reset to null first, so the
                // `ActivateNode` call below sets it again rather than leaving it unchanged.
                if (MainTree.ActiveNode == foundNode)
                {
                    MainTree.ActiveNode = null;
                }
            }
            TreeUtils.ActivateNode(MainTree, foundNode);
            MainTree.AfterActivate += tree_AfterActivate;

            // получаем связанный документ
            string rightLink = null;
            // `RIGHT_LINK_OBJ` is optional. It is used only when the column exists and holds a
            // non-empty value; otherwise null is passed on.
            if (foundRow.Table.Columns.IndexOf("RIGHT_LINK_OBJ") >= 0 && !Allabex.Utilities.Utils.IsNullOrDBNullOrEmpty(foundRow["RIGHT_LINK_OBJ"]))
                rightLink = foundRow["RIGHT_LINK_OBJ"].ToString();

            // не полные коды, значит активируем первый из них и получаем подчиненные
            if (notFoundNodes.Count > 0 && foundNode != null)
            {
                ViewEventUtils.Fire(LoadSubTree, this,
                    new LoadSubTreeEventArgs(GetNodeData( foundNode), notFoundNodes, rightLink, isSelecting));
            }
            else
            {
                FireActivate(rightLink, isSelecting, foundNode != null);
            }
        }

        /// <summary>
        /// Можно выбирать папки
        /// </summary>
        private bool CanSelectFolders => MainTree.Nodes.Count > 0 && GetNodeData(MainTree.Nodes[0]).Data.CanSelectFolders;
        /// <summary>
        /// These flags are read from the first root node's data. With no nodes, `CanSelectFolders`
        /// is false while `FullTree` and `ShowAllButton` are true. When `FullTree` is true, Enter
        /// and F3 search the loaded nodes locally and server search within this tree is skipped.
        /// </summary>
        private bool FullTree => MainTree.Nodes.Count == 0 || GetNodeData(MainTree.Nodes[0]).Data.FullTree;
        /// <summary>
        /// Отображать все записи
        /// </summary>
        private bool ShowAllButton => MainTree.Nodes.Count == 0 || GetNodeData(MainTree.Nodes[0]).Data.ShowAllButton;
        #endregion

        /// <summary>
        /// Only the designer controls and the icon are set up here. The tree and toolbars are
        /// filled later by `Draw`.
        /// </summary>
        public TreeViewUI()
        {
            InitializeComponent();
            Icon = GdiImageUtils.ToIcon(ResourceProvider.LoadImage("tree", null));
        }

        /// <summary>
        /// The manager is created on first access and then reused for the life of the view.
        /// </summary>
        private UltraToolbarsManager MainToolbar => m_toolbar ??
                                                    (m_toolbar = ToolbarUtils.CreateToolbarsManager(this, false, ""));

        /// <summary>
        /// Called from `Draw` before the tree is built, so the activation handlers are already
        /// attached when `Draw` activates the starting node. The OK/Cancel panel is shown only in
        /// single-select mode.
        /// </summary>
        private void Configure()
        {
            panelSelectable.Visible = IsSingleSelecting;
            if (IsSingleSelecting)
                MinimizeBox = false;

            // `AddNode` and `toolbar_ToolClick` write `Param[0]`, `[2]`, `[3]` and `[4]` by
            // position, with values that fit ObjCode, ParamNames, ParamValues and Dialog. The
            // order of the entries in this dictionary therefore has to stay as it is.
            m_schemaEdit = new ControlSchema2
            {
                DictionaryCode = OutcomeInfoData.ObjectCode,
                ControlDictionaryMethod = new Functions
                {
                    Items = new[]
                    {
                        MacroUtils.PrepareFunction(
                            "EditDocSVSmeta",
                            new Dictionary<string, object>
                            {
                                { "ObjCode", OutcomeInfoData.ObjectCode },
                                { "EditMode", "new" },
                                { "ParamNames", "@nLinkSelf" },
                                { "ParamValues", string.Empty },
                                { "Dialog", "false" }
                            })
                    }
                }
            };

            TreeUtils.Configure(MainTree);
            // The tree-wide default is `CheckOnExpand`. `UpdateNode` overrides it with `Always`
            // for nodes whose data reports children, which is also how folders are recognised
            // elsewhere.
            MainTree.Override.ShowExpansionIndicator = ShowExpansionIndicator.CheckOnExpand;
            // These subscriptions, together with those made in `ConfigureSearch`, are removed in
            // `OnFormViewClosed`.
            MainToolbar.ToolClick += toolbar_ToolClick;
            MainTree.MouseDoubleClick += tree_MouseDoubleClick;

            MainTree.AfterExpand += tree_AfterExpand;
            MainTree.AfterActivate += tree_AfterActivate;
            MainTree.BeforeActivate += tree_BeforeActivate;

            Text = OutcomeInfoData.DocumentSchema.Title;
        }

        /// <summary>
        /// Detaches every handler attached in `Configure` and `ConfigureSearch`, and closes any
        /// open search result form, before the base class finishes closing.
        /// </summary>
        protected override void OnFormViewClosed(FormClosedEventArgs e)
        {
            MainToolbar.ToolClick -= toolbar_ToolClick;
            MainToolbar.ResetDockWithinContainer();
            MainTree.MouseDoubleClick -= tree_MouseDoubleClick;

            MainTree.AfterExpand -= tree_AfterExpand;
            MainTree.BeforeActivate -= tree_BeforeActivate;
            MainTree.AfterActivate -= tree_AfterActivate;
            MainTree.KeyPress -= tree_KeyPress;
            MainTree.KeyDown -= tree_KeyDown;
            MainTree.KeyUp -= tree_KeyUp;

            // The search buttons exist only if `ConfigureSearch` ran, so each is checked before
            // its handler is removed.
            if (MainToolbar.Tools.Exists("SEARCH_DOWN"))
                MainToolbar.Tools[ "SEARCH_DOWN"].ToolClick -= ButtonFind_ToolClick;
            if (MainToolbar.Tools.Exists("SEARCH_UP"))
                MainToolbar.Tools[ "SEARCH_UP"].ToolClick -= ButtonFind_ToolClick;

            if (m_textBoxTool != null)
            {
                m_textBoxTool.ToolKeyDown -= textBoxTool_ToolKeyDown;
                m_textBoxTool.ToolValueChanged -= SearchText_ToolValueChanged;
                m_textBoxTool = null;
            }

            // The search form's handlers are removed before `Close`, so `searchForm_FormClosed`
            // does not run against a view that is already closed.
            if (m_searchForm != null)
            {
                m_searchForm.FormClosed -= searchForm_FormClosed;
                m_searchForm.Grid.DoubleClickCell -= grid_DoubleClickCell;
                m_searchForm.ButtonOK.Click -= buttonOK_Click;
                m_searchForm.ButtonChoose.Click -= buttonChoose_Click;
                m_searchForm.Close();
                m_searchForm = null;
            }

            base.OnFormViewClosed(e);
        }

        /// <summary>
        /// Remembers the node that is being deactivated, for `ActivatePreviousNode`.
        /// </summary>
        private void tree_BeforeActivate(object sender, CancelableNodeEventArgs e)
        {
            m_previousNode = MainTree.ActiveNode;
        }

        /// <summary>
        /// Updates the toolbar for the newly active node and then fires a default activation. With
        /// no active node, edit, copy and delete are disabled and no activation is fired.
        /// </summary>
        private void tree_AfterActivate(object sender, NodeEventArgs e)
        {
            UltraTreeNode node = e.TreeNode;
            if (node == null)
            {
                ToolbarUtils.EnableTool(MainToolbar, false,
                    GetToolCode("BUTTON_EDIT"), GetToolCode("BUTTON_COPY"), GetToolCode("BUTTON_DELETE"));
                return;
            }
            INode<TreeItem> nodeData = GetNodeData(node);

            ToolbarUtils.EnableTool(MainToolbar, nodeData.Data.IsEdit,
                GetToolCode("BUTTON_EDIT"), GetToolCode("BUTTON_COPY"), GetToolCode("BUTTON_DELETE"));

            // `ADD_CHILD` is disabled for nodes whose `NodeType` is 2. The same type is required
            // for group operations in `OnToolClickAsync`.
            ToolbarUtils.EnableTool(MainToolbar, nodeData.Data.NodeType != 2, "ADD_CHILD");

            bool allowDeleteNode = AllowDeleteNode(node);

            // This runs after the generic enabling above, so delete ends up enabled only when the
            // node is editable and is not the system group.
            ToolbarUtils.EnableTool(MainToolbar, nodeData.Data.IsEdit & allowDeleteNode, GetToolCode("BUTTON_DELETE"));
            
            FireActivate();
        }

        /// <summary>
        /// Returns false only for a null node, a node without tree data, or a row whose `obj_code`
        /// is "DICT_GROUP_ACTIVE_SYSTEM". Rows without that key, or with a null value, may be
        /// deleted. The key lookup is case-sensitive, unlike the "OBJ_CODE" key that `AddNode`
        /// reads.
        /// </summary>
        private bool AllowDeleteNode(UltraTreeNode node)
        {
            if (node == null || !(node.Tag is INode<TreeItem>))
                return false;
            INode<TreeItem> nodeData = (INode<TreeItem>)node.Tag;
            return !nodeData.Data.DataRow.ContainsKey("obj_code") || 
                Allabex.Utilities.Utils.IsNullOrDBNull(nodeData.Data.DataRow["obj_code"]) ||
                nodeData.Data.DataRow["obj_code"].ToString() != "DICT_GROUP_ACTIVE_SYSTEM";
        }

        /// <summary>
        /// Records the link of the node and of the node visible just above it, for `UpdateView`.
        /// The model's active node is updated only when the model is a `TreeModel`.
        /// </summary>
        private void ConfigureLinks(UltraTreeNode node)
        {
            if (node == null)
                return;
            var activeNode = node.Tag as INode<TreeItem>;
            if (OutcomeInfoData is TreeModel model && MainTree.ActiveNode != null)
                model.ActiveNode = activeNode;
            m_activeLink = ((INode<TreeItem>)node.Tag).Data.Link;
            if (node.PrevVisibleNode != null)
                m_previousActiveLink = ((INode<TreeItem>)node.PrevVisibleNode.Tag).Data.Link;
        }

        /// <summary>
        /// Chooses the row column whose value is sent as the node's link. A `DocumentListViewState`
        /// uses its Title, a macros state with filter "CODE#123" uses "CODE", and otherwise the
        /// document's close code is used.
        /// </summary>
        private string GetCloseCodeForFilter()
        {
            string closeCode;
            if (m_viewState is DocumentListViewState viewState)
            {
                closeCode = viewState.Title;
            }
            else if (m_viewState is MacrosViewState macrosState && !string.IsNullOrEmpty(macrosState.DictionaryArguments.FilterString))
            {
                closeCode = macrosState.DictionaryArguments.FilterString.Split('#')[0];
            }
            else
            {
                closeCode = OutcomeInfoData.DocumentSettings.CloseCode;
            }

            return closeCode;
        }

        /// <summary>
        /// Обрабатывает активацию узла дерева
        /// </summary>
        private void FireActivate(string rightLink = null, bool isSelecting = false, bool nodeFound = false)
        {
            UltraTreeNode node = MainTree.ActiveNode;

            if (node == null)
                return;

            if (IsCompositeTree)
            {
                // ищем код активной записи
                ConfigureLinks(node);

                bool subdiv = IsSubdiv();

                string closeCode = GetCloseCodeForFilter();

                // Without a column name no link can be read, so no activation is raised.
                if (string.IsNullOrEmpty(closeCode))
                    return;

                string linkOwn = ((INode<TreeItem>)node.Tag).Data.DataRow[closeCode].ToString();

                var childLinks = new List<string> { linkOwn };
                // With SUBDIV checked, every descendant's link is added after the node's own link,
                // so a parent's own link is always first in the list.
                if (subdiv)
                    // отображать подчиненную запись, нужно получить все подчиненные записи
                    childLinks.AddRange(GetChildLinks(node, node, closeCode));
                var parentLinks = GetParentGroupLinks(node);

                // `Distinct` removes links that repeat, for example when several descendants carry
                // the same close-code value.
                ViewEventUtils.Fire(ActivateNode, this, new ActivateNodeEventArgs(
                    childLinks.Distinct().ToList(), parentLinks, subdiv) { RightLink = rightLink, IsSelecting = isSelecting });
            }
            else
            {
                if (nodeFound & isSelecting)
                {
                    if (IsSingleSelecting)
                    {
                        // The search form is closed first, and the text box leaves edit mode.
                        // Otherwise `OnFormViewClosingAsync` would see edit mode with OK, cancel
                        // the close and start a search instead.
                        if (m_searchForm != null)
                            FormUtils.Close(m_searchForm, CloseReason.UserClosing);

                        if (m_textBoxTool != null)
                            m_textBoxTool.IsInEditMode = false;
                        DialogResult = DialogResult.OK;
                        // Closing is started without being awaited. The closing checks in
                        // `OnFormViewClosingAsync` still run and may cancel it.
                        CloseViewAsync();
                    }
                }
            }
        }

        /// <summary>
        /// Acts only when the view is hosted in a `WinHostContainer`. It lays a transparent fog
        /// with a running animation over the host, and `UnFreezeView` reverses this.
        /// </summary>
        public void FreezeView()
        {
            if (HostContainer is WinHostContainer win)
            {
                win.FogAlpha = Alpha.Transparent;
                win.FogAlphaLevel = 0;
                win.Fog();
                win.Show();
                win.StartAnimation();
            }
        }

        public void UnFreezeView()
        {
            if (HostContainer is WinHostContainer win)
            {
                // Besides removing the fog, this clears the host's text and leaves only the Close
                // control box visible.
                win.FogAlpha = Alpha.Default;
                win.FogAlphaLevel = 100;
                win.Text = string.Empty;
                win.ControlBoxVisibility = WinHostContainer.ControlBoxVisibilityEnum.Close;
                win.Unfog();
                win.StopAnimation();
            }
        }

        /// <summary>
        /// The SUBDIV state button is created in `Draw` only for composite trees, so for other
        /// trees this is always false.
        /// </summary>
        public bool IsSubdiv()
        {
            return MainToolbar.Tools.Exists("SUBDIV") && ((StateButtonTool)MainToolbar.Tools[ "SUBDIV"]).Checked;
        }

        /// <summary>
        /// Stores the object code used by right-side searches, and relabels the right search menu
        /// item when it exists.
        /// </summary>
        public void SetRightObject(string title, string objectCode)
        {
            m_rightObjectCode = objectCode;
            if (MainToolbar.Tools.Exists("SEARCH_DB"))
            {
                var popup = (PopupMenuTool)MainToolbar.Tools[ "SEARCH_DB"];
                if (popup.Tools.Exists("SEARCH_DB_RIGHT"))
                {
                    popup.Tools[ "SEARCH_DB_RIGHT"].SharedProps.Caption = title;
                }
            }
        }

        /// <summary>
        /// Presenter callback after `LoadSubTree` has loaded children into the active node's data.
        /// It requires an active node. The UI children are rebuilt from that data, the target link
        /// is activated with `AfterActivate` detached, and `FireActivate` is then called once with
        /// the search's right link and selecting flag.
        /// </summary>
        public void ActivateNodeByLink(string link, string rightLink, bool isSelecting)
        {
            var nodeData = (INode<TreeItem>)MainTree.ActiveNode.Tag;
            MainTree.ActiveNode.Override.ShowExpansionIndicator = nodeData.Data.HasChild
                    ? ShowExpansionIndicator.Always
                    : ShowExpansionIndicator.CheckOnExpand;
            MainTree.ActiveNode.Nodes.Clear();
            BuildUltraTree(nodeData.DirectChildren, MainTree.ActiveNode.Nodes);


            bool nodeFound = false;
            if (!string.IsNullOrEmpty(link))
            {
                MainTree.AfterActivate -= tree_AfterActivate;
                // `int.Parse` throws if `link` is not numeric. `nodeFound` stays false when the
                // link is not in the tree, and `FireActivate` then does not close the view.
                nodeFound = TreeViewUtils.ActivateNodeByLink(MainTree, int.Parse(link));
                MainTree.AfterActivate += tree_AfterActivate;
            }
            FireActivate(rightLink, isSelecting, nodeFound);

            // The `@LINK_SELF` parameter set by `AddNode` is reset to 0 after the load, so later
            // requests do not carry the old parent link.
            if (Identifier.ObjectParameters != null && Identifier.ObjectParameters.Dictionary.ContainsKey("@LINK_SELF"))
                Identifier.ObjectParameters[ "@LINK_SELF"] = 0;
        }

        /// <summary>
        /// Expanding a node also makes it active, which raises `AfterActivate` and its activation.
        /// Children are requested only for nodes whose data has children but that have no UI
        /// children yet, so each node is loaded once and later expansions reuse what was loaded.
        /// </summary>
        private void tree_AfterExpand(object sender, NodeEventArgs e)
        {
            UltraTreeNode node = e.TreeNode;
            if (node == null)
                return;
            e.TreeNode.Control.ActiveNode = e.TreeNode;

            INode<TreeItem> data = GetNodeData(node);
            //На листья не подписываемся, там нет смысла получать детей
            if (data.Data.HasChild && node.Nodes.Count == 0)
                //Запрашиваем детей для того, чтобы в последующем раскрывать узлы более одного раза.
                ViewEventUtils.Fire(LoadSubTree, this, new LoadSubTreeEventArgs(data, new List<int>(), null, false));
        }

        /// <summary>
        /// Handles the tools that this view adds itself: state buttons, search, add child, expand,
        /// collapse and mark. Per-object add buttons, whose keys are object codes, fall through to
        /// the default case.
        /// </summary>
        private void toolbar_ToolClick(object sender, ToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "SUBDIV":
                    FireActivate();
                    break;
                case "SHOW_ALL":
                    // The event args are already `ToolClickEventArgs`, so the casts here and below
                    // do not change the type.
                    ShowAllNodes(((StateButtonTool)((ToolClickEventArgs)e).Tool).Checked, MainTree.Nodes);
                    break;
                case "SEARCH_DB":
                    // A composite tree searches on the right side by default; other trees search
                    // themselves.
                    if (IsCompositeTree)
                        RunSearchDB(false, m_rightObjectCode);
                    else
                        RunSearchDB(true, null);
                    break;
                case "SEARCH_DB_LEFT":
                    RunSearchDB(true, null);
                    break;
                case "SEARCH_DB_RIGHT":
                    RunSearchDB(false, m_rightObjectCode);
                    break;
                case "ADD_CHILD":
                    // Adding a child always targets this view's own object code, with no extra
                    // object parameter.
                    m_schemaEdit.ControlDictionaryMethod.Items[0].Param[0].ObjectValue = OutcomeInfoData.ObjectCode;
                    AddNode(false);
                    break;
                case "EXPAND":

                    ExpandSubTree(MainTree.Nodes);

                    break;
                case "UNMARK":
                case "COLLAPSE":
                case "MARK":
                case "MARK_CHILD":
                    BaseSmetaViewUI.ToolClickTree(MainTree, ((ToolClickEventArgs) e).Tool.Key);
                    break;

                // The per-object buttons created in `Draw` are keyed by `OBJCODE`. A "_2" in the
                // key is stripped before the lookup, so "SERVICE_2" matches "SERVICE". Without an
                // "Objects" table nothing happens.
                default:
                    // Если тут, значит нажата кнопка "добавить запись"
                    if (Data.Data.Tables.Contains("Objects"))
                    {
                        string objCode = ((ToolClickEventArgs)e).Tool.Key;
                        
                        if (((ToolClickEventArgs)e).Tool.Key.Contains("_2"))
                        {
                            objCode = ((ToolClickEventArgs)e).Tool.Key.Replace("_2", string.Empty);
                        }
                        
                        DataRow rowObj = Data.Data.Tables["Objects"].AsEnumerable()
                            .FirstOrDefault(r => r["OBJCODE"].ToString().Trim() == objCode);

                        // When no row matches, the object code is reset to this view's own object
                        // and no record is added.
                        if (rowObj == null)
                        {
                            m_schemaEdit.ControlDictionaryMethod.Items[0].Param[0].ObjectValue = OutcomeInfoData.ObjectCode;
                        }
                        else
                        {
                            m_schemaEdit.ControlDictionaryMethod.Items[0].Param[0].ObjectValue = rowObj["OBJCODE"].ToString();
                            AddNode(true);
                        }
                    }

                    break;
            }
        }

        /// <summary>
        /// The new record's parent is the active node's `Link`, or its `SelfLink` when `Link` is
        /// negative. For example, Link -1 and SelfLink 15 give 15. Nothing happens without an
        /// active node.
        /// </summary>
        private void AddNode(bool addObjectCode)
        {
            UltraTreeNode activeNode = MainTree.ActiveNode;
            if (activeNode == null)
                return;

            TreeItem na = GetNodeData(activeNode).Data;
            int link = na.Link < 0 ? na.SelfLink : na.Link;
            AddNode(link, activeNode, addObjectCode);
        }

        private void AddNode(int link, UltraTreeNode activeNode, bool addObjectCode)
        {
            var rootNodeLink = 0;
            if (activeNode?.RootNode != null)
            {
                TreeItem nd = GetNodeData(activeNode.RootNode).Data;
                if (nd.MainNode)
                    rootNodeLink = nd.Link;
            }

            FunctionsFunction func = m_schemaEdit.ControlDictionaryMethod.Items[0];

            if (rootNodeLink == 0)
            {
                func.Param[2].ObjectValue = "@nLinkSelf";
                func.Param[3].ObjectValue = new object[] { link };
            }
            else
            {
                func.Param[2].ObjectValue = "@nLinkSelf, @nRoot";
                func.Param[3].ObjectValue = new object[] { link, rootNodeLink };
            }

            // The identifier's `@LINK_SELF` is set to the parent link only when that parameter
            // already exists. `ActivateNodeByLink` resets it to 0 afterwards.
            if (Identifier.ObjectParameters != null && Identifier.ObjectParameters.Dictionary.ContainsKey("@LINK_SELF"))
                Identifier.ObjectParameters["@LINK_SELF"] = link;

            // For "DICT_GROUP_ACTIVE" object buttons, the active row's `OBJ_CODE` is appended as
            // "@cOBJECT_NOMEN", e.g. {15, 3} becomes {15, 3, code}.
            if (addObjectCode && Identifier.ObjectCode == "DICT_GROUP_ACTIVE" && activeNode != null)
            {
                TreeItem nd = GetNodeData(activeNode).Data;
                func.Param[2].ObjectValue = $"{func.Param[2].ObjectValue}, @cOBJECT_NOMEN";
                var list = ((object[])func.Param[3].ObjectValue).ToList();
                list.Add(nd.DataRow["OBJ_CODE"]);
                func.Param[3].ObjectValue = list.ToArray();
            }

            // In selection mode the edit is requested as a dialog, passed as the strings "true" or
            // "false".
            func.Param[4].ObjectValue = IsSelecting ? "true" : "false";


            var dictionaryArgs = new DictionaryArguments
            {
                ControlSchema = m_schemaEdit,
                ControlStateInfo = new ControlStateInfo { State = ControlState.Add },
                DoNotAnimate = true
            };

            // Only list models receive the call. The active link is set to "-1" first, so the new
            // record is written to that active link.
            if (OutcomeInfoData is IDocumentListModel) // в модели дерева новая запись пишется в активную ссылку
            {
                OutcomeInfoData.ActiveLink = new DocumentLink("-1");
                DictionaryCallEventHandler(null, dictionaryArgs);
            }
        }

        /// <summary>
        /// Walks up from the node and groups the `Link` of each ancestor by its `NodeType`, nearest
        /// ancestor first. A node under parent (type 1, link 7) under root (type 0, link 1) gives
        /// {1: ["7"], 0: ["1"]}. A root node gives an empty dictionary.
        /// </summary>
        private static Dictionary<int, List<string>> GetParentGroupLinks(UltraTreeNode node)
        {
            var result = new Dictionary<int, List<string>>();
            UltraTreeNode parent = node.Parent;
            if (parent != null)
            {
                TreeItem td = GetNodeData(parent).Data;
                string link = td.Link.ToString();
                if (!result.ContainsKey(td.NodeType))
                    result.Add(td.NodeType, new List<string>());
                result[td.NodeType].Add(link);
                foreach (var item in GetParentGroupLinks(parent))
                {
                    if (!result.ContainsKey(item.Key))
                        result.Add(item.Key, new List<string>());
                    foreach (var parentNode in item.Value)
                    {
                        result[item.Key].Add(parentNode);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Collects the close-code values of all descendants depth-first. Hidden children are
        /// included only when the active node is a `MainNode`, but the recursion still enters
        /// hidden children, so their visible descendants are always counted.
        /// </summary>
        private static IEnumerable<string> GetChildLinks(UltraTreeNode activeNode, UltraTreeNode node, string closeCode)
        {
            List<string> list = new List<string>();
            foreach (UltraTreeNode childNode in node.Nodes)
            {
                if (childNode.Visible || GetNodeData(activeNode).Data.MainNode)
                    list.Add(GetNodeData(childNode).Data.DataRow[closeCode].ToString());
                list.AddRange(GetChildLinks(activeNode, childNode, closeCode));
            }

            return list;
        }

        /// <summary>
        /// With `showAll` every node is made visible. Without it only nodes marked Hidden are
        /// hidden again; other nodes keep whatever visibility they already had.
        /// </summary>
        private static void ShowAllNodes(bool showAll, TreeNodesCollection nodes)
        {
            foreach (UltraTreeNode node in nodes)
            {
                var treeNode = (INode<TreeItem>) node.Tag;
                if (showAll)
                    node.Visible = true;
                else if (treeNode.Data.Hidden)
                    node.Visible = false;

                ShowAllNodes(showAll, node.Nodes);
            }
        }

        /// <summary>
        /// Picks the default search side: the right object for composite trees, this tree
        /// otherwise.
        /// </summary>
        private void RunSearchDB()
        {
            if (IsCompositeTree)
                RunSearchDB(false, m_rightObjectCode);
            else
                RunSearchDB(true, null);
        }

        /// <summary>
        /// Requires the search text box, which `ConfigureSearch` creates. A search is skipped when
        /// the text is blank, when a full tree would search itself (its nodes are searched locally
        /// instead), or when a right-side search has no right object code. `&amp;&amp;` binds
        /// tighter than `||` in the first condition.
        /// </summary>
        private void RunSearchDB(bool searchInThisTree, string rightObjectCode)
        {
            // Поиск только справа, но не указан справа, или поиск для дерева без поиска - 
            // тут не определен место поиска

            if (FullTree && searchInThisTree || string.IsNullOrEmpty(m_textBoxTool.Text.Trim()))
                return;
            if (!searchInThisTree && string.IsNullOrEmpty(rightObjectCode))
                return;

            // Nothing is sent when no presenter has subscribed to `ServerSearch`.
            if (ServerSearch != null)
            {
                // Searches started from the toolbar always ask for errors to be shown and never
                // activate the right link.
                RunSearchDB(m_textBoxTool.Text.Trim(), searchInThisTree, rightObjectCode, IsSelecting, true, false);
            }
        }
        //ITreeView: Запуск команды на сервере для поиска BEGIN
        public void RunSearchDB(string searchText, bool searchInThisTree, string rightObjectCode, bool isSelecting, bool showError, bool activateRightLink)
        {
            ViewEventUtils.Fire(ServerSearch, this, new ServerSearchEventArgs(searchText, searchInThisTree, rightObjectCode,isSelecting, showError,activateRightLink));
        }

        /// <summary>
        /// Expands only nodes that already have UI children, so `tree_AfterExpand` finds children
        /// present and does not request any further loading.
        /// </summary>
        private static void ExpandSubTree(TreeNodesCollection nodes)
        {
            foreach (UltraTreeNode node in nodes)
            {
                if (GetNodeData(node).Data.HasChild && node.Nodes.Count > 0)
                {
                    node.Expanded = true;
                    ExpandSubTree(node.Nodes);
                }
            }
        }

        /// <summary>
        /// Finds the node under the last UI element the mouse entered. A double click on empty
        /// space yields null, which `OpenDocument` ignores.
        /// </summary>
        private void tree_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            UIElement element = ((UltraTree)sender).UIElement.LastElementEntered;
            if (element == null)
                return;

            var node = element.GetContext(typeof(UltraTreeNode)) as UltraTreeNode;
            OpenDocument(node);
        }

        /// <summary>
        /// In a composite select view a double click does nothing. In single-select mode, folders
        /// are ignored and any other node becomes the choice: OK is set, and a modeless view is
        /// closed here while a modal one closes through its `DialogResult`. Otherwise editable
        /// nodes are opened through `DocumentOpenAsync`.
        /// </summary>
        private async  void OpenDocument(UltraTreeNode node)
        {
            if (node == null || Model.EntityID.Value == "COMPOSITE_TREE_SELECT")
                return;

            if (IsSingleSelecting)
            {
                if (node.Override.ShowExpansionIndicator == ShowExpansionIndicator.Always)
                    return;
                node.Control.ActiveNode = node;
                DialogResult = DialogResult.OK;
                if (!IsModal)
                    Close();
            }
            else
            {
                INode<TreeItem> nodeData = GetNodeData(node);
                if (!nodeData.Data.IsEdit)
                    return;

                // переход в форму 
                if (DocumentOpenAsync != null && OutcomeInfoData is IDocumentListModel)
                {
                    ((TreeModel) OutcomeInfoData).ActiveNode = nodeData;
                    // The model must also be a `TreeModel` for the cast above; the active node and
                    // link are set before the open event so the handler reads this node.
                    OutcomeInfoData.ActiveLink = new DocumentLink(nodeData.Data.Link.ToString());                    
                    await ViewEventUtils.FireAsync(DocumentOpenAsync, this, null);
                } 
            }
        }
        /// обработка перед остальными
        protected override async Task OnToolClickAsync(object sender, ToolbarEventArgs e)
        {
            // получили активный узел
            UltraTreeNode node = MainTree.ActiveNode;
            // Every model tool passes through here first. The active link and the checked links
            // are pushed into the model before any other work, so the base handler sees the
            // current tree selection.
            TreeItem nodeData = null;
            if (node != null)
            {
                // получаем данные по узлу
                nodeData = GetNodeData(node).Data;

                if (OutcomeInfoData is IDocumentListModel)
                {
                    OutcomeInfoData.ActiveLink = new DocumentLink(nodeData.Link.ToString());
                }
            }
            // получили список отмеченных узлов
            List<UltraTreeNode> list = TreeUtils.FindCheckedNodes(MainTree, true);
            //запихивается в модель отмеченные узлы дерева
            OutcomeInfoData.CheckedLinks = new List<DocumentLink>();
            // Checked nodes that share a link become one `DocumentLink`.
            OutcomeInfoData.CheckedLinks.AddRange((from nodesData in list
                select GetNodeData(nodesData).Data.Link.ToString())
                .Distinct()
                .Select(ids => new DocumentLink(ids)));

            // The add and remove group commands of "DICT_GROUP_ACTIVE" need the active node to
            // have `NodeType` 2. The checks are then narrowed to type-2 siblings of the active
            // node. For example, checked nodes under another parent are unchecked and left out of
            // `CheckedLinks`.
            if (OutcomeInfoData.ObjectCode == "DICT_GROUP_ACTIVE" && e.Item is ToolbarNode node1  
                && (node1.GateCode == "ADD_NOMEN_GROUP" || node1.GateCode == "DEL_NOMEN_GROUP"))
            {
                // если объект группы трудозатрат, работа с группой возможна только для номенов

                if (nodeData == null || nodeData.NodeType != 2)
                {
                    ChooseBox.Show("Работа с группами возможна только для номенклатур",
                        "Внимание",
                        ChooseIcons.Stop);
                    return; // если активная запись не номенклатура выходим
                }

                // отмечаем только те узлы, которые имеют общего родителя с активным, чтобы группировка была корректной
                foreach (UltraTreeNode onode in list)
                {
                    // `node` is non-null here, because `nodeData` is set only when an active node
                    // exists.
                    if (node.Parent != onode.Parent || 
                        GetNodeData(onode).Data.NodeType != 2)
                    {
                        onode.CheckedState = CheckState.Unchecked;
                    }
                }

                // вернуть список отмеченных узлов
                list = TreeUtils.FindCheckedNodes(MainTree, true);
                //запихивается в модель отмеченные узлы дерева
                OutcomeInfoData.CheckedLinks = new List<DocumentLink>();
                OutcomeInfoData.CheckedLinks.AddRange((from nodesData in list
                    select GetNodeData(nodesData).Data.Link.ToString())
                    .Distinct()
                    .Select(ids => new DocumentLink(ids)));


                // The group command is stored on a `TreeModel` so the later handling knows whether
                // to add or remove.
                if (OutcomeInfoData is TreeModel model)
                {
                    model.GroupMode = node1.GateCode;
                }
            } 
            
            // `@LINK_SELF` is cleared before every command. Only refresh, which adds 0, and
            // `AddNode`, which sets it when present, give it a value again.
            if (Identifier.ObjectParameters == null)
                Identifier.ObjectParameters = new SerializableStringDictionary();
            if (Identifier.ObjectParameters.Dictionary.ContainsKey("@LINK_SELF"))
                Identifier.ObjectParameters.Dictionary.Remove("@LINK_SELF");

            // Обработали кнопки 
            switch (e.Item.Code)
            {
                case "BUTTON_NEW":
                    // Handled entirely here and not passed to the base class. The parent is the
                    // active node's `SelfLink`, or 0 with no active node, unlike `AddNode(bool)`,
                    // which prefers `Link`.
                    AddNode(node == null ? 0 : GetNodeData(node).Data.SelfLink, node, false);
                    break;
                case "BUTTON_REFRESH":
                    Identifier.ObjectParameters.Add("@LINK_SELF", 0);
                    await base.OnToolClickAsync(sender, e);
                    break;
                case "BUTTON_DELETE":
                    // Deletion is refused as a whole if any checked node is the system group, even
                    // when the active node itself could be deleted.
                    if (list.Count > 0 && list.Any(n => !AllowDeleteNode(n)))
                    {
                        ChooseBox.Show(
                            "В отмеченных узлах присутствует системная группа, удаление невозможно",
                            "Внимание",
                            ChooseIcons.Warning);
                        break;
                    }
                    if (node == null)
                        break;
                    // Deletion goes to the base class only for an editable active node whose tool
                    // names a plugin.
                    if (nodeData == null || !nodeData.IsEdit || string.IsNullOrEmpty(e.Item.PluginName))
                        break;
                    await base.OnToolClickAsync(sender, e);
                    break;
                case "BUTTON_IN_EOD":
                case "BUTTON_OUT_EOD":
                case "BUTTON_SYNC":
                case "BUTTON_ADD_ATTR":
                    await base.OnToolClickAsync(sender, e);
                    break;
                // Any other tool is handled by the base class only for an editable active node
                // whose tool names a plugin; otherwise the click is dropped.
                default:
                    // Если тут, значит нажата кнопка "добавить запись"
                    if (node == null)
                        break;
                    // проверка на изменения в записи
                    if (nodeData == null || !nodeData.IsEdit || string.IsNullOrEmpty(e.Item.PluginName))
                        break;
                    await base.OnToolClickAsync(sender, e); // разрешаем обработку
                    break;
            }
        }
        /// <summary>
        /// Обработка первого показа окна
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            // A single root is expanded, and the search box is sized now that the form has its
            // final width. A full tree fires its first activation here as well.
            base.OnShown(e);
            if (MainTree.Nodes.Count == 1)
                MainTree.Nodes[0].Expanded = true;
            ChangeSearchWidth();

            if (FullTree)
                FireActivate();
        }

        /// <summary>
        /// Занесение данных в зависимости от режима работы представления
        /// </summary>
        public override void Draw(IViewState viewState)
        {
            // The view state and dictionary arguments are stored first, because `UpdateNode` reads
            // `m_dictionaryArguments` and the selection mode when deciding on checkboxes.
            m_viewState = viewState;
            if (m_viewState is MacrosViewState macrosState)
                m_dictionaryArguments = macrosState.DictionaryArguments;
            Configure();
            BuildUltraTree();

            // A macros filter such as "CODE#123" activates link 123. Without a filter, the first
            // child of a single root is activated unless it is hidden, otherwise the single root
            // itself.
            if (viewState is MacrosViewState argsNew && !string.IsNullOrEmpty(argsNew.DictionaryArguments.FilterString))
            {
                string[] filter = argsNew.DictionaryArguments.FilterString.Split('#');
                if (filter.Length > 1 && !string.IsNullOrEmpty(filter[1]))
                    TreeViewUtils.ActivateNodeByLink(MainTree, int.Parse(filter[1]));
            }
            else if (MainTree.Nodes.Count == 1 && MainTree.Nodes[0].Nodes.Count > 0 &&
                     !GetNodeData(MainTree.Nodes[0].Nodes[0]).Data.Hidden)
            {
                    TreeUtils.ActivateNode(MainTree, MainTree.Nodes[0].Nodes[0]);
            }
            else if(MainTree.Nodes.Count == 1)
            {
                TreeUtils.ActivateNode(MainTree, MainTree.Nodes[0]);
            }

            // The model is told the initial active node, and that node is shown selected.
            if (OutcomeInfoData is TreeModel model && MainTree.ActiveNode != null)
            {
                model.ActiveNode = (INode<TreeItem>) MainTree.ActiveNode.Tag;
                MainTree.ActiveNode.Selected = true;
            }

            base.Draw(viewState);

            // With no toolbars nothing below runs, including `ConfigureSearch`, so `m_textBoxTool`
            // stays null.
            if (MainToolbar.Toolbars.Count == 0)
                return;

            // Outside selection mode the check-mark tools are removed. They are rebuilt only when
            // the tree is not dynamic and some node uses checkboxes.
            if (!IsSelecting) // Удаляем лишние инструменты не режиме выбора
            {
                var removeTools = MainToolbar.Tools.OfType<ToolBase>()
                    .Where(tool => tool.Key.Contains("GALKA") || tool.Key.Contains("UNMARK"))
                    .Select(t => t.Key).ToArray();
                ToolbarUtils2.RemoveTools(MainToolbar, removeTools);

                // Установка видимости кнопок "галочка"
                if (!IsDynamicTree && Data.Tree.All.Values.Any(v => v.IsCheckBox))
                    ToolbarUtils2.CreateTreeCheckedTools(MainToolbar);

                ToolbarUtils2.CreateCollapseTools(MainToolbar, true);
            }
            else // при выборе записей // 
            {
                // Удаляем лишние инструменты
                var removeTools = MainToolbar.Tools.OfType<ToolBase>()
                    .Where(t => !t.Key.EndsWith("_BUTTON_NEW") &&
                                !t.Key.EndsWith("_BUTTON_REFRESH") &&
                                (!(t.Tag is INode<INavigationItem> node) || node.Data is ToolbarNode && 
                                  (((ToolbarNode)node.Data).State & 0x0200) ==0)) //0x00000200  /* Enable if no node selected */
                    .Select(r => r.Key).ToArray();
                ToolbarUtils2.RemoveTools(MainToolbar, removeTools);

                if (Identifier is DictionaryIdentifier dictIdentifier && dictIdentifier.AddNewRecordDisabled)
                {
                    // Запрет добавления новых записей для представлений выбора записи
                    removeTools = MainToolbar.Tools.OfType<ToolBase>()
                        .Where(t => t.Key.EndsWith("_BUTTON_NEW"))
                        .Select(r => r.Key).ToArray();
                    ToolbarUtils2.RemoveTools(MainToolbar, removeTools);
                    
                }
                // Установка видимости кнопок "галочка"
                if (m_dictionaryArguments != null && m_dictionaryArguments.Selection != Selection.SingleCell)
                    ToolbarUtils2.CreateTreeCheckedTools(MainToolbar);

                ToolbarUtils2.CreateCollapseTools(MainToolbar, true);
            }

            // Create add tools
            var addButtonTool = MainToolbar.Tools.OfType<ToolBase>()
                .FirstOrDefault(t => t.Key.EndsWith("_BUTTON_NEW"));
            // A dynamic tree hides its add button. Otherwise `ADD_CHILD` is inserted right after
            // it and copies its enabled state, and outside selection mode one add button is
            // inserted per "Objects" row that has an icon.
            if (addButtonTool != null)
            {
                if (!IsDynamicTree)
                {
                    ToolbarUtils.SetImage(addButtonTool, "treeadd");
                    var subAddTool = ToolbarUtils2.InsertButtonTool(MainToolbar, "ADD_CHILD", "Добавить подчиненный", "child_add", true, false, addButtonTool.Index + 1);
                    if (subAddTool != null)
                        subAddTool.SharedProps.Enabled = addButtonTool.SharedProps.Enabled;

                    if (!IsSelecting)
                        if (Data.Data.Tables.Contains("Objects"))
                        {
                            // Кнопки создания новых услуг в группах услуг
                            DataTable objectsTable = Data.Data.Tables["Objects"];
                            if (objectsTable.Rows.Count != 0 && objectsTable.Columns.Contains("ICON"))
                            {
                                for (int i = 0; i < objectsTable.Rows.Count; i++)
                                {
                                    DataRow row = objectsTable.Rows[i];
                                    // Each button key is the trimmed `OBJCODE`, which
                                    // `toolbar_ToolClick` looks up again in its default case.
                                    ToolbarUtils2.InsertButtonTool(MainToolbar, row["OBJCODE"].ToString().Trim(),
                                        row["CAPTION"].ToString(), row["ICON"].ToString(), true, false, addButtonTool.Index + 2);
                                }
                            }
                        }
                }
                else
                {
                    addButtonTool.SharedProps.Visible = false;
                }
            }


            if (ShowAllButton)
            {
                ToolbarUtils.SetImage(ToolbarUtils.SetSeparator(
                    ToolbarUtils.CreateStateButtonTool(MainToolbar, "SHOW_ALL", "Отображать недействующие записи", true, false), 0), "accounts_dis");
            }
            // The SUBDIV button is not added for the "SMETA_NASTR_DOUBLE" document. The cast
            // assumes the identifier's filter data is a `DocumentFilterData`.
            if (IsCompositeTree && ((DocumentFilterData)Identifier.FilterData).DocCode != "SMETA_NASTR_DOUBLE")
            {
                ToolbarUtils.SetImage(ToolbarUtils.SetSeparator(
                    ToolbarUtils.CreateStateButtonTool(MainToolbar, "SUBDIV", "Отображать подчиненные", true, FullTree), 0), "tree_select_node");
            }

            // Tagging
            var tree = NodeTree<INavigationItem>.Provider.NewTree();
            foreach (ToolBase tool in MainToolbar.Tools)
            {
                if (tool.Tag == null)
                    tool.Tag = tree.AddChild(new ToolbarNode());
            }

            ConfigureSearch(MainTree, MainToolbar);
        }

        /// <summary>
        /// After the base refresh, the UI tree is rebuilt from the refreshed data.
        /// </summary>
        public override async Task RefreshViewAsync(IViewState viewState, CancellationToken cancellationToken = default(CancellationToken))
        {
            await base.RefreshViewAsync(viewState, cancellationToken);
            UpdateView();
        }

        /// <summary>
        /// The tree is rebuilt from scratch in one update batch. `EndUpdate` runs even if building
        /// throws, so the tree is not left frozen.
        /// </summary>
        private void BuildUltraTree()
        {
            MainTree.BeginUpdate();
            try
            {
                MainTree.Nodes.Clear();
                BuildUltraTree(Data.Tree.DirectChildren, MainTree.Nodes);
            }
            finally
            {
                MainTree.EndUpdate();
            }
        }

        /// <summary>
        /// Builds each node before its children, so every UI node mirrors the data tree level by
        /// level.
        /// </summary>
        private void BuildUltraTree(IEnumerableCollectionPair<TreeItem> nodes, TreeNodesCollection ultraNodes)
        {
            foreach (INode<TreeItem> node in nodes.Nodes)
            {
                UltraTreeNode ultraNode = BuildUltraTreeNode(node);
                ultraNodes.Add(ultraNode);
                BuildUltraTree(node.DirectChildren, ultraNode.Nodes);
            }
        }

        private UltraTreeNode BuildUltraTreeNode(INode<TreeItem> node)
        {
            var ultraNode = new UltraTreeNode();
            ultraNode = UpdateNode(ultraNode, node);
            return ultraNode;
        }

        /// <summary>
        /// Copies data into a new or existing UI node. Style properties are only set, never
        /// cleared, so updating an existing node keeps any bold, italic or checkbox style it
        /// already had. Visibility is reset from Hidden on every call.
        /// </summary>
        private UltraTreeNode UpdateNode(UltraTreeNode ultraNode, INode<TreeItem> node)
        {
            ultraNode.DataKey = node.Data.Link;
            ultraNode.Text = node.Data.Title;
            ultraNode.Tag = node;

            // `&&` binds tighter than `||`: checkboxes appear for multi-record selection, or for
            // nodes marked as checkboxes when not selecting.
            if (IsSelecting && m_dictionaryArguments != null && m_dictionaryArguments.Selection != Selection.SingleCell || node.Data.IsCheckBox && !IsSelecting)
            {
                ultraNode.Override.NodeStyle = NodeStyle.CheckBox;
                ultraNode.CheckedState = CheckState.Unchecked;
            }

            if (node.Data.IsBold)
                ultraNode.Override.NodeAppearance.FontData.Bold = DefaultableBoolean.True;
            if (node.Data.IsItalic)
                ultraNode.Override.NodeAppearance.FontData.Italic = DefaultableBoolean.True;
            // The size is added to the tree font, e.g. an 8.25 pt font with `SizeDef` 2 gives
            // 10.25 pt. Zero or negative values keep the default size.
            if (node.Data.SizeDef > 0)
                ultraNode.Override.NodeAppearance.FontData.SizeInPoints = MainTree.Font.SizeInPoints + node.Data.SizeDef;

            if (node.Data.HasChild)
                ultraNode.Override.ShowExpansionIndicator = ShowExpansionIndicator.Always;

            ultraNode.Visible = !node.Data.Hidden;
            ultraNode.Override.NodeAppearance.Image = ResourceProvider.LoadImage(node.Data.Icon, null);
            ultraNode.Override.ExpandedNodeAppearance.Image = ResourceProvider.LoadImage(node.Data.IconExpanded, null);
            return ultraNode;
        }

        /// <summary>
        /// The export and grid members below serve only the list-view contract. They return null,
        /// do nothing, or throw `NotSupportedException`.
        /// </summary>
        public GridState BeforeConvertToExcel()
        {
            return null;
        }

        public void ConvertToExcel(GridState state, string path, string title)
        {
        }

        public void AfterConvertToExcel(GridState state)
        {
        }

        public List<string[]> GetProperty(out ConvertibleToExcelObject cteo, bool visibleColumnsOnly = false)
        {
            cteo = null;
            return null;
        }

        public string GetTitle()
        {
            throw new NotSupportedException();
        }

        public void UpdateView()
        {
            UpdateView(null);
        }

        /// <summary>
        /// The links saved by the last composite activation are read before the rebuild, because
        /// rebuilding clears every node. Visibility follows the SHOW_ALL state, then the saved node
        /// is re-activated, or its previous visible node if it is gone.
        /// </summary>
        public void UpdateView(Action<object> callback)
        {
            int activeLink = m_activeLink;
            int prevActiveLink = m_previousActiveLink;

            BuildUltraTree();
            ShowAllNodes(MainToolbar.Tools.Exists("SHOW_ALL") && ((StateButtonTool)MainToolbar.Tools["SHOW_ALL"]).Checked,
                MainTree.Nodes);

            if (!TreeViewUtils.ActivateNodeByLink(MainTree, activeLink))
                TreeViewUtils.ActivateNodeByLink(MainTree, prevActiveLink);
        }

        public void UpdateView(DocListCheckingMode checkingMode)
        {
            UpdateView();
        }

        /// <summary>
        /// Merges the parent's data children into its UI node by `NodeLink`: existing nodes are
        /// updated and new ones added, while UI nodes missing from the data stay in place. If the
        /// parent link is not found, the same merge runs on the top level.
        /// </summary>
        public void BuildSubNodesAndActivateNode(string linkToActivate, int parentLink)
        {
            UltraTreeNode parentNode = TreeViewUtils.GetNodeByLink(MainTree, parentLink);

            if (parentNode != null)
            {
                var parentTreeNode = (INode<TreeItem>)parentNode.Tag;
                parentNode.Override.ShowExpansionIndicator = parentTreeNode.HasChild
                    ? ShowExpansionIndicator.Always
                    : ShowExpansionIndicator.CheckOnExpand;

                foreach (var node in parentTreeNode.DirectChildren.Nodes)
                {
                    UltraTreeNode uNode = parentNode.Nodes.OfType<UltraTreeNode>()
                        .FirstOrDefault(n => GetNodeData(n).Data.NodeLink == node.Data.NodeLink);
                    if (uNode != null)
                    {
                        UpdateNode(uNode, node); // обновляем данные
                    }
                    else
                    {
                        uNode = BuildUltraTreeNode(node); // строим новый узел
                        parentNode.Nodes.Add(uNode);
                    }
                }
            }
            else
            {
                foreach (var node in Data.Tree.DirectChildren.Nodes)
                {
                    UltraTreeNode uNode = MainTree.Nodes.OfType<UltraTreeNode>()
                        .FirstOrDefault(n => GetNodeData(n).Data.NodeLink == node.Data.NodeLink);
                    if (uNode != null)
                    {
                        UpdateNode(uNode, node);
                    }
                    else
                    {
                        uNode = BuildUltraTreeNode(node);
                        MainTree.Nodes.Add(uNode);
                    }
                }
            }

            // Активация подчиненного узла
            if (!string.IsNullOrEmpty(linkToActivate))
                TreeViewUtils.ActivateNodeByLink(MainTree, int.Parse(linkToActivate), parentLink);
        }

        /// <summary>
        /// Each node is removed from both the data tree and the UI. The list is built before any
        /// removal, and a node whose `Control` is already null is skipped, for example a child
        /// already removed together with its parent from the same list.
        /// </summary>
        public void RemoveNodes(List<string> links)
        {
            foreach (UltraTreeNode uNode in links.Select(link => TreeViewUtils.GetNodeByLink(MainTree, int.Parse(link), true)).Where(n => n != null).ToList())
            {
                if (uNode.Control != null)
                {
                    UltraTreeNode parent = uNode.Parent;
                    GetNodeData(uNode).Remove();
                    uNode.Remove();
                    if (parent != null)
                    {
                        // The parent shows an expander only while it still has UI children.
                        parent.Override.ShowExpansionIndicator = parent.Nodes.Count > 0
                            ? ShowExpansionIndicator.Always
                            : ShowExpansionIndicator.CheckOnExpand;
                    }
                }
            }
        }

        /// <summary>
        /// The same removal as the overload above, except that nodes are looked up by `NodeLink`
        /// and `SelfLink`.
        /// </summary>
        public void RemoveNodes(List<INode<TreeItem>> nodes)
        {
            foreach (UltraTreeNode uNode in nodes.Select(node => TreeViewUtils.GetNodeByLink(MainTree, node.Data.NodeLink, node.Data.SelfLink)).Where(n => n != null).ToList())
            {
                if (uNode.Control != null)
                {
                    UltraTreeNode parent = uNode.Parent;
                    GetNodeData(uNode).Remove();
                    uNode.Remove();
                    if (parent != null)
                    {
                        parent.Override.ShowExpansionIndicator = parent.Nodes.Count > 0
                            ? ShowExpansionIndicator.Always
                            : ShowExpansionIndicator.CheckOnExpand;
                    }
                }
            }
        }

        /// <summary>
        /// Applies the composite parent's settings. Mask bits: 1 hides the mark tools, 2 hides
        /// collapse and expand, 4 hides the add tools, and 8 moves the right add button's caption
        /// and shortcut onto `ADD_CHILD`. For example, a mask of 5 hides the mark and add tools.
        /// </summary>
        public void ConfigureViewByParent(CompositeDictionaryModel parentInfo)
        {
            m_rightObjectCode = parentInfo.ObjectCodeRight;
            var treeToolbarMask = parentInfo.TreeToolbarMask;
            if (MainToolbar.Toolbars.Count > 0 || treeToolbarMask != 0)
            {
                if ((treeToolbarMask & 1) == 1)
                {
                    ToolbarUtils2.HideTools(MainToolbar, true,
                        "MARK", "MARK_CHILD", "UNMARK");
                }
                if ((treeToolbarMask & 2) == 2)
                {
                    ToolbarUtils2.HideTools(MainToolbar, true,
                        "COLLAPSE", "EXPAND");
                }
                if ((treeToolbarMask & 4) == 4)
                {
                    ToolbarUtils2.HideTools(MainToolbar, true,
                        "ADD_CHILD", "BUTTON_NEW");
                }
                if ((treeToolbarMask & 8) == 8)
                {
                    ToolBase toolRight = MainToolbar.Tools.OfType<ToolBase>().FirstOrDefault(t => t.Key.EndsWith("BUTTON_NEW"));
                    ToolBase toolLeft = MainToolbar.Tools.OfType<ToolBase>().FirstOrDefault(t => t.Key == "ADD_CHILD");
                    if (IsCompositeTree && toolLeft != null && toolRight != null)
                    {
                        // Если задана правая кнопка добавления - её заголовок и сочетание клавиш переносятся в кнопку ADD_CHILD
                        ToolbarUtils2.HideTools(MainToolbar, true, toolRight.Key);
                        toolLeft.SharedProps.Caption = toolRight.SharedProps.Caption;
                        toolLeft.SharedProps.Shortcut = toolRight.SharedProps.Shortcut;
                        // The shortcut is cleared on the hidden button, so the key combination now
                        // triggers only `ADD_CHILD`.
                        toolRight.SharedProps.Shortcut = Shortcut.None;
                    }
                }
            }

            // A parent search runs again on the right side unless it found exactly one row. A null
            // `FilteredData` skips the search.
            if (!string.IsNullOrEmpty(parentInfo.SearchText) && parentInfo.FilteredData != null && parentInfo.FilteredData.Rows.Count != 1)
            {
                m_textBoxTool.Text = parentInfo.SearchText;
                RunSearchDB(false, parentInfo.ObjectCodeRight);
            }
        }

        /// <summary>
        /// Restores the node remembered by `BeforeActivate` without raising a new activation.
        /// </summary>
        public void ActivatePreviousNode()
        {
            if (m_previousNode != null)
            {
                MainTree.AfterActivate -= tree_AfterActivate;
                TreeUtils.ActivateNode(MainTree, m_previousNode);
                MainTree.AfterActivate += tree_AfterActivate;
            }
        }

        public void ActivateRow(DocumentLink link)
        {
        }

        public void ActivateRowByVisibleIndex(int rowIndex)
        {
            throw new NotSupportedException();
        }

        public int GetVisibleRowIndex()
        {
            throw new NotSupportedException();
        }

        public List<string[]> GetCheckedValues(string[] columns, bool includeActiveRow)
        {
            return null;
        }

        public void SwitchMode()
        {
        }

        public void PaintGrid(Predicate<DataRow> rowPredicate, int color, bool defaultPaint)
        {
        }

        public Dictionary<string, string> GetGridSettings()
        {
            return null;
        }

        public void ShowFilter(bool show)
        {
        }

        public void OpenSummator()
        {
        }

        public void UnBindData()
        {
        }

        public void RefreshGrid(RefreshGridState state, bool onInitializing)
        {
        }

        public void SaveFiles(Dictionary<string, string> files, string defaultDirKey = null)
        {
        }

        public void ProgressDraw(IDocumentListModel outcomeInfo)
        {
        }

        public void ShowSummary(DataTable summary, string bandKey)
        {
        }

        /// <summary>
        /// Получить список файлов
        /// </summary>
        public List<string> SelectFiles(string dir)
        {
            throw new NotSupportedException();
        }

        #region Поиск по дереву

        /// <summary>
        /// Поиск по дереву
        /// </summary>
        private void ConfigureSearch(UltraTree tree, UltraToolbarsManager toolbarsManager)
        {
            // An exception is thrown when no toolbar manager is given.
            if (toolbarsManager == null)
                throw new Exception("Не задан менеджер панелей инструментов");

            // Добавляем текстовый фильтр
            var textBoxTool = new TextBoxTool("SEARCH_TEXT")
            {
                SharedPropsInternal = {ToolTipText = "Введите условие для поиска"}
            };
            toolbarsManager.Tools.Add(textBoxTool);

            // The search toolbar holds the text box, the optional `SEARCH_DB` tool and the
            // previous/next buttons. Its `Tag` is set to the tree so the key and click handlers
            // can find the tree.
            var searchToolbar = new UltraToolbar("SearchToolbar") { Text = "Панель поиска" };
            toolbarsManager.Toolbars.Add(searchToolbar);

            searchToolbar.Tools.AddTool(textBoxTool.Key);

            // Composite trees get a "Найти" popup with left and right entries unless the parent
            // edits a "SMETA_NASTR_DOUBLE" setting; the left entry exists only for partly loaded
            // trees. Other trees get a plain `SEARCH_DB` button only when not full.
            if (IsCompositeTree)
            {
                if (!IsDocumentSetting())
                {
                    // Нужно добавить кнопки выбора для левого условия и для правого (правый будет справа)
                    PopupMenuTool pTool = ToolbarUtils.CreatePopupTool(toolbarsManager, "SEARCH_DB", "Найти", "search", true, false);

                    if (!FullTree)
                        ToolbarUtils.CreateButtonTool(
                            toolbarsManager, "SEARCH_DB_LEFT", OutcomeInfoData.DocumentSettings.Title, null, false, false);
                    
                    ToolbarUtils.CreateButtonTool(toolbarsManager, "SEARCH_DB_RIGHT", "Найти справа", null, false, false);

                    ToolbarUtils.AddTools(pTool, "SEARCH_DB_LEFT", "SEARCH_DB_RIGHT");
                }
            }
            else
            {
                if (!FullTree)
                    ToolbarUtils.CreateButtonTool(toolbarsManager, "SEARCH_DB", "Найти", "search", false, false);
            }

            if (toolbarsManager.Tools.Exists("SEARCH_DB"))
                searchToolbar.Tools.AddTool("SEARCH_DB");

            // Releasing Enter in the search text starts a server search. For a full tree
            // `RunSearchDB` skips it, and the key-down handler's local search runs instead.
            searchToolbar.Tools["SEARCH_TEXT"].ToolKeyUp += toolbarSearch_ToolKeyUp;

            // Добавляем кнопки поиска вниз/вверх
            var buttonDown = ToolbarUtils.CreateButtonTool(toolbarsManager, "SEARCH_DOWN", "Найти следующее", "down", false, false);
            var buttonUp = ToolbarUtils.CreateButtonTool(toolbarsManager, "SEARCH_UP", "Найти предыдущее", "up", false, false);

            buttonUp.ToolClick += ButtonFind_ToolClick;
            buttonDown.ToolClick += ButtonFind_ToolClick;

            searchToolbar.Tools.AddToolRange(new[]
            {
                buttonDown.Key, buttonUp.Key
            });

            // The built-in keyboard search is turned off; `tree_KeyPress` routes typed characters
            // into the search box instead.
            tree.AllowKeyboardSearch = false;
            tree.KeyPress += tree_KeyPress;
            tree.KeyDown += tree_KeyDown;
            tree.KeyUp += tree_KeyUp;

            m_textBoxTool = (TextBoxTool)searchToolbar.Tools[ "SEARCH_TEXT"];
            m_textBoxTool.ToolKeyDown += textBoxTool_ToolKeyDown;
            searchToolbar.Tag = tree;

            textBoxTool.ToolValueChanged += SearchText_ToolValueChanged;

            m_nodeSearcher = new NodeSearcher();
        }

        /// <summary>
        /// True only when the parent form is a composite dictionary view whose identifier object
        /// code is "SMETA_NASTR_DOUBLE".
        /// </summary>
        public bool IsDocumentSetting()
        {
            if (Parent != null)
            {
                if (Parent.FindForm() is ICompositeDictionaryView form && form.Model != null)
                {
                    // Проверяем - не документ
                    if (form.Model.OutcomeIdentifier is DictionaryIdentifier identifier &&
                        identifier.ObjectCode == "SMETA_NASTR_DOUBLE")
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            ChangeSearchWidth();
        }

        /// <summary>
        /// Keeps the search box filling the space the other search tools leave.
        /// </summary>
        private void ChangeSearchWidth()
        {
            // Расчет ширины панели
            if (m_textBoxTool != null)
                m_textBoxTool.SharedProps.Width = TextWidth;
        }

        /// <summary>
        /// The form width minus the widths of the other search tools and 25. For example, 589 minus
        /// (120+25) gives 444. If that would be negative, the full width is used.
        /// </summary>
        private int TextWidth
        {
            get
            {
                int w = m_toolbar.Toolbars[ "SearchToolbar"].Tools.OfType<ToolBase>()
                    .Where(t => !(t is TextBoxTool))
                    .Sum(t => t.WidthResolved) + 25;
                return Width - w >= 0 ? Width - w : Width;
            }
        }

        /// <summary>
        /// Enter released on the focused tree opens the active node, the same as a double click.
        /// </summary>
        private void tree_KeyUp(object sender, KeyEventArgs e)
        {
            if ( e.KeyData == Keys.Return)
            {
                if (MainTree.Focused)
                {
                    OpenDocument(MainTree.ActiveNode);
                }
            }
        }

        /// <summary>
        /// Only acts while the text box is being edited.
        /// </summary>
        private void toolbarSearch_ToolKeyUp(object sender, ToolKeyEventArgs e)
        {
            if (m_textBoxTool.IsInEditMode)
            {
                if (e.KeyData == Keys.Return || e.KeyData == Keys.Return)
                    RunSearchDB();
            }
        }

        /// <summary>
        /// Enter and F3 search the loaded nodes from the active node when the tree is full, and
        /// keep the focus in the box so repeated presses find further matches. Escape returns the
        /// focus to the tree. Up and Down go to the previous or next match.
        /// </summary>
        private void textBoxTool_ToolKeyDown(object sender, ToolKeyEventArgs e)
        {
            var txtTool = (TextBoxTool)sender;
            var tResult = (UltraTree)txtTool.ToolbarsManager.Toolbars["SearchToolbar"].Tag;

            switch (e.KeyCode)
            {
                case Keys.Return:
                case Keys.F3:
                case Keys.Escape:
                    {
                        if (e.KeyCode != Keys.Escape)
                        {
                            e.Handled = true;
                            if (FullTree)
                            {
                                string text = txtTool.Text;
                                UltraTreeNode startNode = tResult.ActiveNode;
                                UltraTreeNode foundNode = m_nodeSearcher.FindByText(startNode, text, true, null, null);
                                TreeUtils.ActivateNode(tResult, foundNode ?? startNode);
                                txtTool.IsInEditMode = true; // оставляем фокус в поле со строкой, чтобы работали Enter и F3
                            }
                        }
                        else
                        {
                            e.Handled = true;
                            tResult.Focus();
                        }
                        break;
                    }
                case Keys.Down:
                case Keys.Up:
                    {
                        e.Handled = true;
                        ToolBase activeTool = txtTool.ToolbarsManager.Toolbars["SearchToolbar"].Tools[ e.KeyData == Keys.Up ? "SEARCH_UP" : "SEARCH_DOWN"];
                        ButtonFind_ToolClick(activeTool, null);
                        break;
                    }
            }
        }

        // Кликнули по кнопке поиска
        private void ButtonFind_ToolClick(object sender, ToolClickEventArgs e)
        {
            var button = (ButtonTool)sender;
            var tResult = (UltraTree)m_textBoxTool.ToolbarsManager.Toolbars["SearchToolbar"].Tag;

            string text = m_textBoxTool.Text;

            UltraTreeNode curNode = tResult.ActiveNode;
            UltraTreeNode foundNode = m_nodeSearcher.FindByText(curNode, text, true, button.Key == "SEARCH_DOWN", null, null);

            TreeUtils.ActivateNode(tResult, foundNode ?? curNode);
        }

        // Изменился текст поиска - делаем подсветку кнопок переходов что есть/нет следующий записей
        private void SearchText_ToolValueChanged(object sender, ToolEventArgs e)
        {
            var tool = (TextBoxTool)sender;
            var tResult = (UltraTree)tool.ToolbarsManager.Toolbars["SearchToolbar"].Tag;
            if (tResult.Nodes.Count == 0)
            {
                tool.ToolbarsManager.Tools[ "SEARCH_DOWN"].SharedProps.Enabled = false;
                tool.ToolbarsManager.Tools[ "SEARCH_UP"].SharedProps.Enabled = false;
                return;
            }

            string text = tool.Text;

            UltraTreeNode node1 = tResult.Nodes[0];
            UltraTreeNode curNode = tResult.ActiveNode;

            UltraTreeNode foundNode = m_nodeSearcher.FindByText(node1, text, false, null, null);

            bool search = foundNode != null || string.IsNullOrEmpty(text);

            AppearanceBase appEditor = tool.SharedProps.AppearancesSmall.AppearanceOnToolbar;
            AppearanceBase appEditorL = tool.SharedProps.AppearancesLarge.AppearanceOnToolbar;

            tool.SharedProps.AppearancesSmall.HotTrackAppearanceOnToolbar.BackColor =
                tool.SharedProps.AppearancesLarge.HotTrackAppearanceOnToolbar.BackColor =
                    search ? Color.Empty : Color.LightCoral;
            appEditorL.BackColor = appEditor.BackColor = search
                ? Color.Empty
                : Color.LightCoral;

            tool.ToolbarsManager.Tools[ "SEARCH_DOWN"].SharedProps.Enabled = search;
            tool.ToolbarsManager.Tools[ "SEARCH_UP"].SharedProps.Enabled = search;
            TreeUtils.ActivateNode(tResult, foundNode ?? curNode);
        }

        /// <summary>
        /// Only Backspace (8) and letters, digits or printable ASCII from 33 to 126 pass; for
        /// example, a space (32) is ignored. Characters are appended to the search text and
        /// Backspace removes the last one.
        /// </summary>
        private void tree_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != 8 && !char.IsLetterOrDigit(e.KeyChar) && (e.KeyChar <= 32 || e.KeyChar >= 127))
                return;

            if (m_textBoxTool != null)
            {
                if (e.KeyChar == 8)
                {
                    // BackSpace
                    if (!string.IsNullOrEmpty(m_textBoxTool.Text))
                    {
                        m_textBoxTool.Text = m_textBoxTool.Text.Substring(0, m_textBoxTool.Text.Length - 1);
                    }
                }
                else
                {
                    m_textBoxTool.Text += e.KeyChar;
                }
            }
        }

        /// <summary>
        /// While search text is present, Up and Down jump between matches instead of moving through
        /// the tree.
        /// </summary>
        private void tree_KeyDown(object sender, KeyEventArgs e)
        {
            if (string.IsNullOrEmpty(m_textBoxTool.Text))
                return;

            if (e.KeyData == Keys.Down || e.KeyData == Keys.Up)
            {
                e.Handled = true;
                ToolBase activeTool = ((UltraToolbar)m_textBoxTool.ToolbarsManager.Toolbars[ "SearchToolbar"])
                    .Tools[ e.KeyData == Keys.Up ? "SEARCH_UP" : "SEARCH_DOWN"];
                ButtonFind_ToolClick(activeTool, null);
            }
        }

        #endregion

        public List<string[]> GetValuesAllRows(string[] columns)
        {
            throw new NotSupportedException();
        }

        public event ViewEventHandler<IDocumentListView, BatchCheckedEventArgs> GridChecked;
        public event ViewEventHandler<IDocumentListView, SortFilterChangedEventArgs> SortChanged;
        public event ViewEventHandler<IDocumentListView, SortFilterChangedEventArgs> FilterChanged;
        public event ViewEventHandler<IDocumentListView, SummaryValueRequestedEventArgs> SummaryValueRequested;
        /// <summary>
        /// The only event here that the view raises is `DocumentOpenAsync`, from `OpenDocument`.
        /// </summary>
        public event AsyncViewEventHandler<IBaseDocumentListView, EventArgs> DocumentOpenAsync;
        public event ViewEventHandler<IBaseDocumentListView, EventArgs> LoadAbort;
        public event ViewEventHandler<IDocumentListView, GridCheckedCalcEventArgs> GridCheckedRowsCalc;
        public event ViewEventHandler<IDocumentListView, GridRowFilterDropDownPopulateEventArgs> RowFilterDropDownPopulate;
        public event ViewEventHandler<IView, SummarySettingsEventArgs> SummarySettingsChanged;
        //IDataGridView: Получение данных активной строки .NET-грида
        public string GetActiveCellValue(string fieldName)
        {
            return null;
        }

        public DocumentLink GetActiveDocumentLink()
        {
            // Assumes the model is a list model and returns its active link as last set by this
            // view.
            return ((IDocumentListModel)Model).ActiveLink;
        }

        public void CheckChangedDocuments()
        {
        }

        public void ExpandSearch()
        {
        }
    }
}
