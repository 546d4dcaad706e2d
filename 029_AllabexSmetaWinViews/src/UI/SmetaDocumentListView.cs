/*
 * Shows a document list grid that also works as a record picker: when Draw gets a MacrosViewState,
 * the view runs in selecting mode, may hide its toolbar, keeps dictionary grid profiles, and hands
 * the chosen rows back through DictionaryArguments when it closes. Callers filter it through
 * SetFilterDataSource, which rewrites the bound DataTable's RowFilter and carries over the HIDDEN
 * and CUR_DEP clauses. With server filtering it either reuses parts recorded in m_loadedLinks or
 * raises LoadSubDict so another part can be fetched. Row activation, search-form choices and
 * toolbar clicks are turned into view events, and checkbox selection numbers rows in a
 * CHECKED_ORDER column in the order they were checked.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Drawing;
using System.Text;
using System.Threading;
using Allabex.Core.Collections;
using Allabex.Core.DomainModels.Dictionary;
using Allabex.Core.DomainObjects;
using Allabex.Core.DomainObjects.OutcomeFilters;
using Allabex.Core.DomainObjects.OutcomeIdentifiers;
using Allabex.Core.DomainObjects.Settings;
using Allabex.Core.DomainObjects.Nodes;
using Allabex.Core.Tree;
using Allabex.Core.Views;
using Allabex.Core.Views.Events;
using Allabex.Smeta.DomainModels.Documents;
using Allabex.Core.WinViews;
using Allabex.Core.WinViews.Utils;
using Allabex.Smeta.Views.UI;
using Allabex.Smeta.WinViews.Forms;
using Allabex.Core.Views.ViewStates;
using Allabex.Core.WinViews.Abstract;
using Allabex.Core.DomainModels.Abstract;
using Allabex.Core.Views.Commands.Outcomes;
using Allabex.Utilities;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinToolbars;

namespace Allabex.Smeta.WinViews.UI
{
    /// <summary>
    /// Document list view with a selecting mode. Most public methods are called from outside to
    /// filter the list, mark loaded parts and freeze the host. The private fields hold filter and
    /// load state between those calls and RefreshViewAsync.
    /// </summary>
    public class SmetaDocumentListView : Allabex.Core.WinViews.UI.DocumentListView, ISmetaDocumentListView
    {
        /// <summary>
        /// Edit-function schema built in BeforeDraw. OnToolClickAsync fills in its parameters for
        /// each new, edit or copy click.
        /// </summary>
        private ControlSchema2 m_schemaEdit;
        /// <summary>
        /// Set in Draw from the incoming view state. Non-null means selecting mode; see
        /// IsSelecting.
        /// </summary>
        private MacrosViewState m_viewState;
        /// <summary>
        /// Taken from the view state in BeforeDraw. Its close codes are set from the document
        /// settings, and it gets the selected records or the cancel flag on closing.
        /// </summary>
        private DictionaryArguments m_dictionaryArguments;
        /// <summary>
        /// Column name returned by GridUtils.SetColumnProperties in selecting mode.
        /// GetSelectedRecords uses it to find checked rows.
        /// </summary>
        private string m_checkedColumn;
        /// <summary>
        /// Last server-filter flag passed to SetFilterDataSource, kept so RefreshViewAsync can
        /// reapply the filter the same way.
        /// </summary>
        private bool m_useServerFilter = false;
        private string m_ParamNames;
        /// <summary>
        /// Parts already recorded per node type, keyed first by node type and then by link. A false
        /// entry still sends a subdivision request back to LoadSubDict in SetFilterDataSource.
        /// Created in Draw and cleared on each refresh.
        /// </summary>
        private Dictionary<int, Dictionary<string, bool>> m_loadedLinks;
        /// <summary>
        /// Last subdivision flag, node type and parent-group map passed to SetFilterDataSource,
        /// kept for RefreshViewAsync.
        /// </summary>
        private bool m_subdiv;
        /// <summary>
        /// Its keys are looked up as node types in m_loadedLinks.
        /// </summary>
        private Dictionary<int, List<string>> m_parentGroupLinks;
        private int m_nodeType;

        /// <summary>
        /// Model cast to the concrete list model. It throws InvalidCastException if the view is
        /// bound to any other model type.
        /// </summary>
        private SmetaDocumentListModel OutcomeInfoData
        {
            get { return (SmetaDocumentListModel)Model; }
        }

        /// <summary>
        /// Identifier of the current outcome. Several members cast it to DocumentIdentifier to read
        /// ObjectCode.
        /// </summary>
        private DocumentListIdentifier Identifier { get { return Model.OutcomeIdentifier; } }

        /// <summary>
        /// Set in BeforeDraw when the filter string names a row to activate. LoadSelectingProfile
        /// then skips the dictionary profile.
        /// </summary>
        private bool m_linkToActivateUsed;
        /// <summary>
        /// Возможность выбора записи
        /// </summary>
        private bool IsSelecting { get { return m_viewState != null; } }

        /// <summary>
        /// True only in selecting mode when the view state carries a key. Only then does the view
        /// close with a result, and the toolbar stays visible.
        /// </summary>
        private bool IsRightObject { get { return IsSelecting && m_viewState.Key != null; } }

        /// <summary>
        /// Raised when the filter is applied without loading a new part, either from parent-group
        /// data already loaded or in the inventory-card sort case.
        /// </summary>
        public event ViewEventHandler<ISmetaDocumentListView, EventArgs> SubDictLoaded;

        /// <summary>
        /// Asks the parent view to close after a row was chosen. The args carry m_selectFoundRow
        /// and m_rightLink.
        /// </summary>
        public event ViewEventHandler<ISmetaDocumentListView, ActivateRightRowEventArgs> CloseParentView;

        public event ViewEventHandler<ISmetaDocumentListView, ActivateRightRowEventArgs> ActivateRowEH;

        public event ViewEventHandler<ISmetaDocumentListView, DictionaryArguments> DictionaryCallEvent;

        /// <summary>
        /// Asks the presenter to load the part for a link that m_loadedLinks does not yet cover.
        /// </summary>
        public event ViewEventHandler<ISmetaDocumentListView, LoadSubEventArgs> LoadSubDict;

        public event ViewEventHandler<ISmetaDocumentListView, EventArgs> ToggleOperation;

        /// <summary>
        /// Saves the current RowFilter in m_filter2 before unbinding, so RefreshViewAsync can still
        /// read it if the grid is no longer bound to a DataTable.
        /// </summary>
        public override void UnBindData()
        {
            if (base.Grid.UltraGrid.DataSource is DataTable)
                m_filter2 = ((DataTable)base.Grid.UltraGrid.DataSource).DefaultView.RowFilter;

            base.UnBindData();
        }

        /// <summary>
        /// m_toolbarLoaded is false while base.OnLoad runs. A BUTTON_SORT click in that window only
        /// sets m_showAllDict, and OnShown replays it.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            m_toolbarLoaded = false;
            base.OnLoad(e);
            m_toolbarLoaded = true;
            if (DesignMode || LicenseManager.UsageMode == LicenseUsageMode.Designtime)
                return;

            // The operations-tree button is hidden only for KU_EMPL_PLACING opened with document
            // code KU_EMPL_PLACING_SUBDIV. The FilterData cast throws if FilterData is not
            // DocumentFilterData.
            bool smetaCalcsDep = ((Identifier != null) &&
                                  Identifier.ObjectCode == "KU_EMPL_PLACING" &&
                                  Identifier.FilterData != null &&
                                  ((DocumentFilterData)Identifier.FilterData).DocCode == "KU_EMPL_PLACING_SUBDIV");
            ToolbarView.SetToolVisible(OutcomeInfoData.EntityID.Value + "_BUTTON_OPER_TREE", !smetaCalcsDep);
        }

        /// <summary>
        /// Replaces the filtered-records panel text with the search text. It runs only when
        /// dictionary arguments exist, search text is set, the control is not in Filtration state
        /// and the object is not CORR_GROUPS. Because SetFilterStatusBar calls it last, its text
        /// wins over the row-count message.
        /// </summary>
        private void ShowFilterText()
        {
            if (m_dictionaryArguments != null
                && Identifier.FilterData != null
                && !string.IsNullOrEmpty(Identifier.FilterData.SearchText)
                && m_dictionaryArguments.ControlStateInfo.State != ControlState.Filtration
                && ((DocumentIdentifier)Identifier).ObjectCode != "CORR_GROUPS")
            {
                UltraStatusPanel dp = StatusBarExtender.FilteredRecordsStatusPanel(this);
                dp.Text = string.Format("Применен фильтр по значению: *{0}*", Identifier.FilterData.SearchText);
                dp.Appearance.ForeColor = Color.DarkRed;
                dp.Appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
            }
        }
        
        /// <summary>
        /// After the form is shown, replays a BUTTON_SORT click that was deferred during OnLoad,
        /// but only if that state button is still checked. The click is re-fired through
        /// ToolbarView with the tool's navigation node.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (m_showAllDict)
            {
                m_showAllDict = false;
                if (this.UltraToolbarsManager != null &&
                    UltraToolbarsManager.Tools.Exists(GetToolCode("BUTTON_SORT")) &&
                    UltraToolbarsManager.Tools[GetToolCode("BUTTON_SORT")] is StateButtonTool &&
                    ((StateButtonTool)UltraToolbarsManager.Tools[GetToolCode("BUTTON_SORT")]).Checked)
                {
                    INode<INavigationItem> node = UltraToolbarsManager.Tools[GetToolCode("BUTTON_SORT")].Tag as INode<INavigationItem>;
                    if (node != null)
                    {
                        ToolbarNode navItem = node.Data as ToolbarNode;
                        ToolbarView.FireToolClick(navItem, false);
                    }
                }
            }

            // In selecting mode, band 0 column filters are cleared and the filter-cell colours
            // reset, so a picker opens with no grid-level filtering.
            if (IsSelecting)
            {
                base.Grid.UltraGrid.DisplayLayout.Bands[0].ColumnFilters.ClearAllFilters();
                UltraGridBand band = base.Grid.UltraGrid.DisplayLayout.Bands[0];
                band.Override.FilterCellAppearance.ResetBackColor();
                band.Override.FilterCellAppearance.ResetBackColor2();
            }
            // For CORR_GROUPS with an active search, the row whose "link" cell is "-1" is made
            // active, under the same conditions that suppress ShowFilterText for this object.
            if (((DocumentIdentifier)Identifier).ObjectCode == "CORR_GROUPS")
            {
                UltraGridRow linkRow = Grid.UltraGrid.Rows.FirstOrDefault(r => r.GetCellValue("link").ToString() == "-1");
                if (linkRow != null &&
                    m_dictionaryArguments != null &&
                    Identifier.FilterData != null &&
                    !string.IsNullOrEmpty(Identifier.FilterData.SearchText) &&
                    m_dictionaryArguments.ControlStateInfo.State != ControlState.Filtration)
                {
                    Grid.UltraGrid.ActiveRow = linkRow;
                }
            }
        }

        /// <summary>
        /// Outside selecting mode the base profile is used. In selecting mode only the column
        /// layout and the dictionary profile are loaded.
        /// </summary>
        protected override void LoadProfile()
        {
            if (!IsSelecting)
            {
                base.LoadProfile();
                return;
            }

            LoadSelectingProfile();
        }

        /// <summary>
        /// Builds the same profile key as SaveProfile: ProfileKey, then "_" plus the control schema
        /// code, then "_" plus its document schema code, each added only when present. For example,
        /// key "K", schema "S" and document "D" give "K_S_D". The dictionary profile is only loaded
        /// for radio-button selection when no link was activated from the filter string, and only
        /// when the outcome has a table.
        /// </summary>
        private void LoadSelectingProfile()
        {
            if (!IsSelecting)
                return;

            base.Grid.LoadProfile(GridSettingsMask.Columns);

            if (!m_linkToActivateUsed && m_viewState.Selection == Selection.RadioButtons)
            {
                if (m_dictionaryArguments != null)
                {
                    StringBuilder sb = new StringBuilder(base.Grid.ProfileKey);
                    if (m_dictionaryArguments.ControlSchema != null)
                    {
                        sb.Append("_" + m_dictionaryArguments.ControlSchema.ObjectCode);
                        if (m_dictionaryArguments.ControlSchema.DocumentSchema != null)
                            sb.Append("_" + m_dictionaryArguments.ControlSchema.DocumentSchema.ObjectCode);
                    }

                    if (Model.Outcome != null && Model.Outcome.Data != null && Model.Outcome.Data.Tables.Count > 0)
                    {
                        // The unique close code is used only when it is non-empty, is a column of
                        // the outcome table and UseCloseCode is false. Otherwise
                        // DictionaryCloseCode is used.
                        string closeCode = !string.IsNullOrEmpty(m_dictionaryArguments.DictionaryCloseCodeUnique) &&
                                           Model.Outcome.ToDataTable().Columns.IndexOf(m_dictionaryArguments.DictionaryCloseCodeUnique) >= 0 &&
                                           !m_dictionaryArguments.UseCloseCode
                                               ? m_dictionaryArguments.DictionaryCloseCodeUnique
                                               : m_dictionaryArguments.DictionaryCloseCode;
                        DictionaryUtils.LoadProfile(base.Grid.UltraGrid, sb.ToString(), closeCode);
                    }
                }
            }
        }

        /// <summary>
        /// Empty override, so nothing happens here when a row would be selected from the view
        /// state.
        /// </summary>
        protected override void SelectRow(DocumentListViewState viewState, UltraGridRow ultraRow)
        {
        }

        /// <summary>
        /// Mirrors LoadSelectingProfile. It must build the same key and pick the same close code,
        /// or a saved dictionary profile would not be found on the next load. The base profile is
        /// saved afterwards in every case.
        /// </summary>
        protected override void SaveProfile()
        {
            if (IsSelecting && (m_viewState.Selection == Selection.RadioButtons && m_dictionaryArguments != null))
            {
                StringBuilder sb = new StringBuilder(base.Grid.ProfileKey);
                if (m_dictionaryArguments.ControlSchema != null)
                {
                    sb.Append("_" + m_dictionaryArguments.ControlSchema.ObjectCode);
                    if (m_dictionaryArguments.ControlSchema.DocumentSchema != null)
                        sb.Append("_" + m_dictionaryArguments.ControlSchema.DocumentSchema.ObjectCode);
                }

                if (Model.Outcome != null && Model.Outcome.Data != null && Model.Outcome.Data.Tables.Count > 0)
                {
                    string closeCode = !string.IsNullOrEmpty(m_dictionaryArguments.DictionaryCloseCodeUnique) &&
                                       Model.Outcome.ToDataTable().Columns.IndexOf(m_dictionaryArguments.DictionaryCloseCodeUnique) >= 0 &&
                                       !m_dictionaryArguments.UseCloseCode
                                           ? m_dictionaryArguments.DictionaryCloseCodeUnique
                                           : m_dictionaryArguments.DictionaryCloseCode;
                    DictionaryUtils.SaveProfile(base.Grid.UltraGrid, sb.ToString(), closeCode);
                }
            }

            base.SaveProfile();
        }

        public void ToggleOperationEdit()
        {
            ViewEventUtils.Fire(ToggleOperation, this);
        }

        /// <summary>
        /// Pulls the first link out of a row filter. The HIDDEN and CUR_DEP clauses are removed
        /// first, and the text is cut at its first " AND " when it ends with " AND ". Then either
        /// the first value after " IN " or the value after " LIKE " is taken, without quotes, %
        /// signs, pipes and hashes. Example: "LINK IN (5,6) AND HIDDEN=0" becomes "LINK IN (5,6)",
        /// which gives "5". "PATH LIKE '%|12|%'" gives "12". It returns null when the filter has
        /// neither operator.
        /// </summary>
        private string GetLinkFormFilter(string filter)
        {
            filter = filter.Replace("HIDDEN=0", string.Empty).
                            Replace("HIDDEN IN (0,1)", string.Empty).
                            Replace("CUR_DEP IN (0,1)", string.Empty).
                            Replace("CUR_DEP=1", string.Empty);
            if (filter.EndsWith(" AND "))
                filter = filter.Substring(0, filter.IndexOf(" AND "));

            string link = null;
            int index = filter.IndexOf(" IN ");
            if (index != -1)
                link = filter.Substring(index + " IN ".Length).Trim('(', ')').Split(',')[0];
            else
            {
                index = filter.IndexOf(" LIKE ");
                if (index != -1)
                    link = filter.Substring(index + " LIKE ".Length).Trim(new char[] {'\'', '%', '|', '#'});
            }
            return link;
        }

        /// <summary>
        /// Toolbar tool keys are prefixed with the entity id, so entity 12 and "BUTTON_SORT" give
        /// "12_BUTTON_SORT".
        /// </summary>
        private string GetToolCode(string toolCode)
        {
            return OutcomeInfoData.EntityID.Value + "_" + toolCode;
        }

        /// <summary>
        /// Applies a new row filter and, with server filtering, decides whether the matching part
        /// must be fetched. The HIDDEN and CUR_DEP clauses are read from the filter currently
        /// applied, before it is replaced.
        /// </summary>
        public void SetFilterDataSource(
            string filter, bool useServerFilter, bool subdiv, Dictionary<int, List<string>> parentGroupLinks, int nodeType, string rightLink, bool isSelecting)
        {
            DataTable dataTable = OutcomeInfoData.Outcome.ToDataTable();

            bool curDepsFalse = dataTable.DefaultView.RowFilter.Contains("HIDDEN IN (0,1)");
            bool zeroFalse = dataTable.DefaultView.RowFilter.Contains("HIDDEN=0");
            bool curDepsTrue = dataTable.DefaultView.RowFilter.Contains("CUR_DEP IN (0,1)");
            bool curDepTrue = dataTable.DefaultView.RowFilter.Contains("CUR_DEP=1");

            // Inventory card with the sort button checked: the requested filter is discarded and
            // only the current CUR_DEP clause is kept. For example, "LINK IN (3) AND CUR_DEP=1"
            // becomes "CUR_DEP=1". It returns early without storing node state or touching server
            // parts.
            if (((DocumentIdentifier)Identifier).ObjectCode == "INVENTORY_CARD" &&
                this.UltraToolbarsManager != null &&
                UltraToolbarsManager.Tools.Exists(GetToolCode("BUTTON_SORT")) &&
                UltraToolbarsManager.Tools[GetToolCode("BUTTON_SORT")] is StateButtonTool &&
                 ((StateButtonTool)UltraToolbarsManager.Tools[GetToolCode("BUTTON_SORT")]).Checked)
            {
                filter = null;
                if (curDepsTrue)
                {
                    filter = "CUR_DEP IN (0,1)";
                }
                else if (curDepTrue)
                {
                    filter = "CUR_DEP=1";
                }

                dataTable.DefaultView.RowFilter = filter;
                ViewEventUtils.Fire(SubDictLoaded, this);
                ActivateRowByLink(rightLink, isSelecting);
                SetFilterStatusBar();
                return;
            }

            m_nodeType = nodeType;
            m_parentGroupLinks = parentGroupLinks;
            m_subdiv = subdiv;

            m_useServerFilter = useServerFilter;
            // Each flag clause present in the old filter is appended if the new filter lacks it.
            // For example, old "X AND HIDDEN=0" with new "LINK IN (7)" gives "LINK IN (7) AND
            // HIDDEN=0".
            if (curDepsFalse && !filter.Contains("HIDDEN IN (0,1)"))
                filter += " AND HIDDEN IN (0,1)";
            if (zeroFalse && !filter.Contains("HIDDEN=0"))
                filter += " AND HIDDEN=0";
            if (curDepsTrue && !filter.Contains("CUR_DEP IN (0,1)"))
                filter += " AND CUR_DEP IN (0,1)";
            if (curDepTrue && !filter.Contains("CUR_DEP=1"))
                filter += " AND CUR_DEP=1";

            try
            {
                dataTable.DefaultView.RowFilter = filter;
            }
            catch (InvalidOperationException)
            {
                dataTable.DefaultView.RowFilter = filter;
            }

            // Order matters: the status bar counts the rows after filtering, the profile is
            // reapplied to the filtered grid, and only then is the requested row activated.
            SetFilterStatusBar();
            LoadSelectingProfile();
            ActivateRowByLink(rightLink, isSelecting);
            base.PaintGrid();

            if (useServerFilter)
            {
                // An empty filter has no link, so no part can be requested.
                if (string.IsNullOrEmpty(filter))
                    return;

                string link = GetLinkFormFilter(filter);
                if (parentGroupLinks != null)
                {
                    // The first parent group whose node type has any of its links recorded as true
                    // makes the view treat the data as present. Parameters are updated and
                    // SubDictLoaded is raised without a load.
                    foreach (KeyValuePair<int, List<string>> parentGroupLink in parentGroupLinks)
                    {
                        if (!m_loadedLinks.ContainsKey(parentGroupLink.Key))
                            continue;

                        if (!parentGroupLink.Value.Any(ll => m_loadedLinks[parentGroupLink.Key].ContainsKey(ll) && m_loadedLinks[parentGroupLink.Key][ll]))
                            continue;

                        SerializableStringDictionary d = Identifier.ObjectParameters;
                        SmetaDocumentListModel.ModifyObjectParameters(ref d, link, subdiv, nodeType);

                        ViewEventUtils.Fire(SubDictLoaded, this);
                        return;
                    }
                }

                if (link != null)
                {
                    // A load is requested when the node type or link has no entry, or when the
                    // entry is false and a subdivision is wanted. So a false entry satisfies only
                    // requests with subdiv false.
                    if (!m_loadedLinks.ContainsKey(nodeType) ||
                         !m_loadedLinks[nodeType].ContainsKey(link) ||
                         !m_loadedLinks[nodeType][link] && subdiv)
                    {
                        ViewEventUtils.Fire(LoadSubDict, this, new LoadSubEventArgs(link)
                        {
                            SubDiv = subdiv,
                            NodeType = nodeType,
                            RightLink = rightLink,
                            IsSelecting = isSelecting
                        });
                        return;
                    }
                }

                // The part already counts as loaded, so only the object parameters are updated and
                // the part is recorded again through PartLoaded.
                if (link != null)
                {
                    SerializableStringDictionary d = Identifier.ObjectParameters;
                    SmetaDocumentListModel.ModifyObjectParameters(ref d, link, subdiv, nodeType);
                    PartLoaded(link, nodeType, subdiv, false);
                }
            }
        }


        /// <summary>
        /// After the base closing logic, and only if closing was not cancelled, a right-object
        /// picker reports its result. Closing without OK sets CancelNextPlugins and leaves
        /// SelectedRecords null. Otherwise the selected rows are collected.
        /// </summary>
        protected override async Task OnFormViewClosingAsync(FormClosingEventArgs e)
        {
            await base.OnFormViewClosingAsync(e);
            if (e.Cancel)
                return;
            if (IsRightObject)
            {
                m_dictionaryArguments.CancelNextPlugins = DialogResult != DialogResult.OK;
                m_dictionaryArguments.SelectedRecords = m_dictionaryArguments.CancelNextPlugins ? null : GetSelectedRecords();
            }
        }

        /// <summary>
        /// In selecting mode, opening a row never opens a document. A right-object picker closes
        /// with OK and raises CloseParentView when the active row is a data row, and any other
        /// selecting view does nothing.
        /// </summary>
        protected override void OpenDocument(UltraGrid grid)
        {
            if (IsSelecting)
            {
                if (IsRightObject)
                {
                    if (grid.ActiveRow != null && grid.ActiveRow.IsDataRow)
                    {
                        OutcomeInfoData.ManualClosing = true;
                        DialogResult = DialogResult.OK;
                        ViewEventUtils.Fire(CloseParentView, this, new ActivateRightRowEventArgs(m_selectFoundRow, m_rightLink));
                    }
                }
                return;
            }

            base.OpenDocument(grid);
        }

        /// <summary>
        /// Radio-button selection returns the active data row, or the first row when none is
        /// active. The list is empty if the first row is not a data row. Other modes return rows
        /// checked in m_checkedColumn, counting indirect checks only for CheckBoxes selection.
        /// </summary>
        private List<Dictionary<string, object>> GetSelectedRecords()
        {
            List<Dictionary<string, object>> selectedRecords = new List<Dictionary<string, object>>();
            if (m_viewState.Selection == Selection.RadioButtons)
            {
                if (base.Grid.UltraGrid.ActiveRow != null && base.Grid.UltraGrid.ActiveRow.IsDataRow)
                    selectedRecords.Add(MacroUtils.BuildDictionaryRecordResult(GridUtils.GetDataRow(base.Grid.UltraGrid.ActiveRow)));
                else if (base.Grid.UltraGrid.Rows.Count > 0 && base.Grid.UltraGrid.Rows[0].IsDataRow)
                    selectedRecords.Add(MacroUtils.BuildDictionaryRecordResult(GridUtils.GetDataRow(base.Grid.UltraGrid.Rows[0])));
                return selectedRecords;
            }

            bool indirectlyChecked = m_viewState.Selection == Selection.CheckBoxes;
            selectedRecords.AddRange(GridUtils.GetCheckedDataRows(base.Grid.UltraGrid, m_checkedColumn, indirectlyChecked).Select(MacroUtils.BuildDictionaryRecordResult));
            return selectedRecords;
        }

        /// <summary>
        /// Default form used by callers: the filter message is decided by comparing the data view
        /// count with the grid row count.
        /// </summary>
        public void SetFilterStatusBar()
        {
            SetFilterStatusBar(true);
        }

        /// <summary>
        /// Finds the first top-level row whose close-code cell text equals the link. The
        /// row-activate handler is detached first, so setting ActiveRow does not raise
        /// ActivateRowEH by itself.
        /// </summary>
        public void ActivateRowByLink(string link, bool isSelecting)
        {
            if (string.IsNullOrEmpty(link))
                return;

            UltraGridRow ultraRow = Grid.UltraGrid.Rows.FirstOrDefault(
                r => r.GetCellValue(((SmetaDocumentListModel)base.Model).DocumentSettings.CloseCode).ToString().Equals(link));
            if (ultraRow != null)
            {
                Grid.UltraGrid.AfterRowActivate -= grid_AfterRowActivate;
                Grid.UltraGrid.ActiveRow = ultraRow;
                Grid.UltraGrid.ActiveRowScrollRegion.FirstRow = ultraRow;
                // The view closes at once only when both the caller and the view are in selecting
                // mode. Otherwise the activate handler is run once by hand and then reattached.
                if (isSelecting && IsSelecting)
                {
                    OutcomeInfoData.ManualClosing = true;
                    DialogResult = DialogResult.OK;
                    ViewEventUtils.Fire(CloseParentView, this, new ActivateRightRowEventArgs(m_selectFoundRow, m_rightLink));
                }
                else
                {
                    grid_AfterRowActivate(Grid.UltraGrid, null);
                    Grid.UltraGrid.AfterRowActivate += grid_AfterRowActivate;
                }
            }
        }

        private bool m_toolbarLoaded;
        private bool m_showAllDict;
        private string m_filter2;

        /// <summary>
        /// Only one search form exists at a time: further results are ignored while it is open. It
        /// reopens at the location saved when the previous one closed.
        /// </summary>
        public void SearchCompleted(DataTable dataTable, string searchText)
        {
            if (m_searchForm == null)
            {
                m_searchForm = TreeViewUI.GetFormSelect(dataTable, searchText, IsSelecting, m_locationFormSearch);
                m_searchForm.Show(this);
                m_searchForm.Grid.DoubleClickCell += grid_DoubleClickCell;
                m_searchForm.ButtonChoose.Click += buttonChoose_Click;
                m_searchForm.ButtonOK.Click += buttonOK_Click;
                m_searchForm.FormClosed += searchForm_FormClosed;
            }
        }

        #region Search

        /// <summary>
        /// Форма выбора найденных записей
        /// </summary>
        private FormSelect m_searchForm;
        /// <summary>
        /// Положение формы поиска записей
        /// </summary>
        private Point m_locationFormSearch;
        private string m_rightLink;
        private bool m_selectFoundRow;

        #endregion

        /// <summary>
        /// Last row filter that contained a link, saved on a sort click. RefreshViewAsync falls
        /// back to it when the current filter has no link.
        /// </summary>
        private
            string m_filter;

        /// <summary>
        /// Removing the entry makes the next SetFilterDataSource for this node type and link raise
        /// LoadSubDict again.
        /// </summary>
        public void SetNodeNonLoaded(int nodeType, string link)
        {
            if (m_loadedLinks != null
                && m_loadedLinks.ContainsKey(nodeType) && m_loadedLinks[nodeType].ContainsKey(link))
                m_loadedLinks[nodeType].Remove(link);
        }

        /// <summary>
        /// True only when the operations-tree tool exists, is a state button and is checked.
        /// </summary>
        public bool AllDepButtonActive()
        {
            return this.UltraToolbarsManager != null &&
                   UltraToolbarsManager.Tools.Exists(GetToolCode("BUTTON_OPER_TREE")) &&
                   UltraToolbarsManager.Tools[GetToolCode("BUTTON_OPER_TREE")] is StateButtonTool &&
                   ((StateButtonTool)UltraToolbarsManager.Tools[GetToolCode("BUTTON_OPER_TREE")]).Checked;
        }

        # region Search Events

        /// <summary>
        /// Double-click counts as a choice only when the search form shows its Choose button.
        /// </summary>
        private void grid_DoubleClickCell(object sender, DoubleClickCellEventArgs e)
        {
            ActivateRowAndRightRow(e.Cell, m_searchForm.ButtonChoose.Visible);
        }
        
        /// <summary>
        /// Choose activates the found row and marks it for selection in the event args. OK
        /// activates it without that mark.
        /// </summary>
        private void buttonChoose_Click(object sender, EventArgs e)
        {
            FormSelect form = ((Control)sender).FindForm() as FormSelect;
            if (form == null)
                return;
            ActivateRowAndRightRow(form.Grid.ActiveCell, true);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            FormSelect form = ((Control)sender).FindForm() as FormSelect;
            if (form == null)
                return;
            ActivateRowAndRightRow(form.Grid.ActiveCell, false);
        }

        #endregion

        
        /// <summary>
        /// m_rightLink and m_selectFoundRow are set only for the duration of ActivateRowByLink.
        /// This lets grid_AfterRowActivate pass them in ActivateRowEH, and they are reset
        /// afterwards so later activations carry neither. False is passed as isSelecting, so this
        /// path never closes the view directly.
        /// </summary>
        private void ActivateRowAndRightRow(UltraGridCell cell, bool isSelecting)
        {
            if (cell == null || !cell.IsDataCell)
                return;
            DataRow dataRow = GridUtils.GetDataRow(cell.Row);
            string link = dataRow["LINK"].ToString();
            m_rightLink = null;
            m_selectFoundRow = isSelecting;
            // RIGHT_LINK_OBJ is optional. It is read only when the column exists and the value is
            // not null, DBNull or empty.
            if (dataRow.Table.Columns.IndexOf("RIGHT_LINK_OBJ") >= 0 && !dataRow["RIGHT_LINK_OBJ"].IsNullOrDBNullOrEmpty())
            {
                m_rightLink = dataRow["RIGHT_LINK_OBJ"].ToString();
            }
            ActivateRowByLink(link, false);
            m_rightLink = null;
            m_selectFoundRow = false;
        }

        /// <summary>
        /// Writes the data view count to the total panel. The filtered panel shows the visible grid
        /// row count when it differs, for example 120 records with 15 visible. Without setTotal,
        /// the total is read back from the panel text after the prefix.
        /// </summary>
        protected override void SetFilterStatusBar(bool setTotal)
        {
            int totalRecords = OutcomeInfoData.Outcome.ToDataTable().DefaultView.Count;
            string total = string.Format("{0}{1}", "Количество записей: ", totalRecords);
            StatusBarExtender.TotalRecordsStatusPanel(this).Text = total;

            if (base.Grid.UltraGrid.Rows == null)
                return;

            bool showFilterText;
            int rowsCount = GridUtils.GetRowsCount(base.Grid.UltraGrid.Rows);
            if (setTotal)
                showFilterText = totalRecords != rowsCount;
            else
                showFilterText = StatusBarExtender.TotalRecordsStatusPanel(this).Text.Substring("Количество записей: ".Length) !=
                                 rowsCount.ToString();

            UltraStatusPanel fp = StatusBarExtender.FilteredRecordsStatusPanel(this);
            if (showFilterText == true)
            {
                fp.Text = string.Format("Применен фильтр. Отображено: {0}", rowsCount);
                fp.Appearance.ForeColor = Color.DarkRed;
                fp.Appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
            }
            else
                fp.Text = string.Empty;
            ShowFilterText();
        }

        public override void Draw(IViewState viewState)
        {
            // The loaded-links map is created on first draw and kept for later draws.
            m_loadedLinks = m_loadedLinks ?? new Dictionary<int, Dictionary<string, bool>>();

            // @TYPE_NODE defaults to 0 and @SUB counts only when it equals 1. If @LINK_SELF is
            // present, that part is recorded as loaded before drawing.
            if (Identifier.ObjectParameters != null)
            {
                int type = 0;
                bool sub = false;
                if (Identifier.ObjectParameters.Dictionary.ContainsKey("@TYPE_NODE"))
                    type = Convert.ToInt32(Identifier.ObjectParameters.Dictionary["@TYPE_NODE"]);
                if (Identifier.ObjectParameters.Dictionary.ContainsKey("@SUB") && Convert.ToInt32(Identifier.ObjectParameters.Dictionary["@SUB"]) == 1)
                    sub = true;
                if (Identifier.ObjectParameters.Dictionary.ContainsKey("@LINK_SELF"))
                    PartLoaded(Identifier.ObjectParameters.Dictionary["@LINK_SELF"].ToString(), type, sub, false);
            }

            // m_viewState is assigned before base.Draw because overrides here, such as BeforeDraw
            // and SetColumnProperties, read it. A picker without a key hides the toolbar.
            m_viewState = viewState as MacrosViewState;
            if (IsSelecting && !IsRightObject)
                base.ToolbarView.SetVisible(false);
            base.Draw(viewState);
        }

        /// <summary>
        /// In selecting mode GridUtils sets up the selection column, radio or checkbox, and returns
        /// its name for GetSelectedRecords. The base column setup is skipped.
        /// </summary>
        protected override void SetColumnProperties(UltraGrid ultraGrid)
        {
            if (m_viewState != null)
            {
                m_checkedColumn = GridUtils.SetColumnProperties(base.Grid.UltraGrid, m_viewState.Selection == Selection.RadioButtons, true);
                return;
            }

            base.SetColumnProperties(ultraGrid);
        }

        protected override void BeforeDraw()
        {
            // One edit function, EditDocSVSmeta. OnToolClickAsync writes to its parameters by
            // position: edit mode at index 1, parameter names at 2, values at 3 and the selecting
            // flag at 4.
            m_schemaEdit = new ControlSchema2
                {
                    DictionaryCode = OutcomeInfoData.ObjectCode,
                    ControlDictionaryMethod =
                        new Functions
                            {
                                Items =
                                    new[]
                                        {
                                            MacroUtils.PrepareFunction("EditDocSVSmeta",
                                                                       new Dictionary<string, object>
                                                                           {
                                                                               {"ObjCode", OutcomeInfoData.ObjectCode},
                                                                               {"EditMode", "edit"},
                                                                               {"ParamNames", "@nLinkUp"},
                                                                               {"ParamValues", string.Empty},
                                                                               {"Dialog", "false"}
                                                                           })
                                        }
                            }
                };
            m_ParamNames = "@nLinkUp";
            if (m_viewState != null)
            {
                m_dictionaryArguments = m_viewState.DictionaryArguments;
                // Close and open codes come from the document settings, so the dictionary
                // arguments match the columns this list actually has.
                if (OutcomeInfoData.DocumentSchema != null && m_dictionaryArguments != null)
                {
                    m_dictionaryArguments.DictionaryOpenCode = OutcomeInfoData.DocumentSettings.OpenCode;
                    m_dictionaryArguments.DictionaryCloseCode = OutcomeInfoData.DocumentSettings.CloseCode;
                    m_dictionaryArguments.DictionaryCloseCodeUnique = OutcomeInfoData.DocumentSettings.CloseCodeUnique;
                }

                if (!IsRightObject)
                {
                    // The filter string may carry "#" and a link. For "x#42", the first
                    // non-group-by row whose close-code cell equals the integer 42 becomes active.
                    // int.Parse throws when the part after "#" is not a number.
                    string[] splittedStr = m_viewState.DictionaryArguments.FilterString.Split('#');
                    if (splittedStr.Length > 1 && !string.IsNullOrEmpty(splittedStr[1]))
                    {
                        m_linkToActivateUsed = true;
                        int linkToActivate = int.Parse(splittedStr[1]);
                        base.Grid.UltraGrid.ActiveRow =
                            base.Grid.UltraGrid.Rows.GetAllNonGroupByRows().FirstOrDefault(
                                r => r.GetCellValue(OutcomeInfoData.DocumentSettings.CloseCode).Equals(linkToActivate));
                    }
                }
            }
            // Detaching before attaching keeps the handlers from being added twice when BeforeDraw
            // runs again. The checkbox handlers apply only to non-radio selection.
            base.Grid.UltraGrid.AfterRowActivate -= grid_AfterRowActivate;
            base.Grid.UltraGrid.AfterRowActivate += grid_AfterRowActivate;
            if (m_viewState != null && m_viewState.Selection != Selection.RadioButtons)
            {
                // These GridUtils events are shared across grids, so the handlers check the sender
                // and are removed in OnFormViewClosed.
                GridUtils.CellChecked -= OnCellChange;
                GridUtils.CellChecked += OnCellChange;
                GridUtils.BatchCellCheckFinished -= OnBatchCellCheckFinished;
                GridUtils.BatchCellCheckFinished += OnBatchCellCheckFinished;
            }

            // Fills OutcomeInfoData.DataRow from whatever row is active before the base draw runs.
            GetActiveRowData();
            base.BeforeDraw();
        }

        /// <summary>
        /// A newly checked cell gets CHECKED_ORDER one above the table's current maximum. For
        /// example, with orders 0, 2 and 3 it gets 4. An unchecked cell is reset to 0. Changes made
        /// while the layout tag is "BatchProcess" are skipped and numbered by
        /// OnBatchCellCheckFinished.
        /// </summary>
        private void OnCellChange(object sender, CellEventArgs e)
        {
            if (sender != base.Grid.UltraGrid)
                return;

            if (base.Grid.UltraGrid.DisplayLayout.Appearance.Tag != null && base.Grid.UltraGrid.DisplayLayout.Appearance.Tag.Equals("BatchProcess"))
                return;

            if (Convert.ToInt32(e.Cell.Value) == 1)
            {
                DataTable outcomeTable = OutcomeInfoData.Outcome.ToDataTable();
                int checkedOrder = outcomeTable.Rows.Count > 0 ? outcomeTable.AsEnumerable().Max(r => Convert.ToInt32(r["CHECKED_ORDER"])) + 1 : 1;
                e.Cell.Row.Cells["CHECKED_ORDER"].Value = checkedOrder;
                e.Cell.Row.Update();
            }
            else if (Convert.ToInt32(e.Cell.Value) == 0)
            {
                e.Cell.Row.Cells["CHECKED_ORDER"].Value = 0;
                e.Cell.Row.Update();
            }
        }

        /// <summary>
        /// After a batch check, checked rows that still have order 0 are numbered one after another
        /// in grid row order, starting above the current maximum. For example, with maximum 3, two
        /// new rows get 4 and 5. Unchecked rows are reset to 0, and rows already numbered keep
        /// their order.
        /// </summary>
        private void OnBatchCellCheckFinished(object sender, EventArgs e)
        {
            if (sender != base.Grid.UltraGrid)
                return;

            UltraGridRow[] rows = base.Grid.UltraGrid.Rows.GetAllNonGroupByRows();
            DataTable outcomeTable = OutcomeInfoData.Outcome.ToDataTable();
            int checkedOrder = outcomeTable.Rows.Count > 0 ? outcomeTable.AsEnumerable().Max(r => Convert.ToInt32(r["CHECKED_ORDER"])) + 1 : 1;

            foreach (UltraGridRow row in rows)
            {
                int value = Convert.ToInt32(row.GetCellValue("CHECKED"));
                if (value == 1)
                {
                    if (Convert.ToInt32(row.GetCellValue("CHECKED_ORDER")) == 0)
                    {
                        row.Cells["CHECKED_ORDER"].Value = checkedOrder;
                        row.Update();
                        checkedOrder++;
                    }
                }
                else if (value == 0)
                {
                    row.Cells["CHECKED_ORDER"].Value = 0;
                    row.Update();
                }
            }
        }

        protected override async Task OnToolClickAsync(object sender, ToolbarEventArgs e)
        {
            // The filter is read before the tool runs, because several branches take the current
            // link from it.
            string filter = OutcomeInfoData.Outcome.ToDataTable().DefaultView.RowFilter;
            switch (e.Item.Code)
            {
                case "BUTTON_REFRESH":
                    // Refresh points @LINK_SELF at the link in the current filter and then
                    // continues to the base refresh. int.Parse throws if the link is not numeric.
                    if (!string.IsNullOrEmpty(filter) && Identifier.ObjectParameters.Dictionary.ContainsKey("@LINK_SELF"))
                    {
                        string link = GetLinkFormFilter(filter);
                        if (link != null)
                            Identifier.ObjectParameters["@LINK_SELF"] = int.Parse(link);
                    }
                    break;
                case "BUTTON_SORT":
                    // A sort click during OnLoad is deferred: it is remembered and the base
                    // handler is not called.
                    if (!m_toolbarLoaded)
                    {
                        m_showAllDict = true;
                        return;
                    }

                    if (!string.IsNullOrEmpty(filter))
                    {
                        // A filter with a link is remembered in m_filter. Otherwise only the
                        // CUR_DEP clause of the remembered filter is switched to match the current
                        // one, so it keeps the current department setting.
                        if (GetLinkFormFilter(filter) != null)
                            m_filter = filter;
                        else if (m_filter != null)
                        {
                            if (filter.Contains("CUR_DEP=1"))
                                m_filter = m_filter.Replace("CUR_DEP IN (0,1)", "CUR_DEP=1");
                            else if (filter.Contains("CUR_DEP IN (0,1)"))
                                m_filter = m_filter.Replace("CUR_DEP=1", "CUR_DEP IN (0,1)");
                        }
                    }

                    break;
                case "BUTTON_COPY":
                case "BUTTON_EDIT":
                case "btnNew":
                case "BUTTON_NEW":
                    // Copy and edit are handled here only in selecting mode. Otherwise they fall
                    // through to the base handler.
                    if ((e.Item.Code == "BUTTON_COPY" || e.Item.Code == "BUTTON_EDIT") && !IsSelecting)
                        break;

                    FunctionsFunction functionEdit = m_schemaEdit.ControlDictionaryMethod.Items[0];
                    functionEdit.Param[2].ObjectValue = m_ParamNames;
                    functionEdit.Param[3].ObjectValue = string.Empty;

                    string depLink = "";
                    // For an inventory card whose third outcome table has a DEP_LINK column and at
                    // least one row, the first row's department link is passed on as an extra
                    // parameter.
                    if (((DocumentIdentifier)Identifier).ObjectCode == "INVENTORY_CARD" &&
                        OutcomeInfoData.Outcome.Data.Tables.Count >= 3 &&
                        OutcomeInfoData.Outcome.Data.Tables[2].Rows.Count > 0 &&
                        OutcomeInfoData.Outcome.Data.Tables[2].Columns.Contains("DEP_LINK"))
                    {
                        depLink = OutcomeInfoData.Outcome.Data.Tables[2].Rows[0]["DEP_LINK"].ToString();
                    }

                    if (e.Item.Code == "BUTTON_COPY")
                    {
                        functionEdit.Param[1].ObjectValue = "copy";
                        OutcomeInfoData.ActiveLink = DocumentGridExtender.GetActiveDocumentLink(base.Grid.UltraGrid, base.Model.CloseCode);
                        functionEdit.Param[3].ObjectValue = string.Empty;
                    }
                    else if (e.Item.Code == "BUTTON_EDIT")
                    {
                        functionEdit.Param[1].ObjectValue = "edit";
                        OutcomeInfoData.ActiveLink = DocumentGridExtender.GetActiveDocumentLink(base.Grid.UltraGrid, base.Model.CloseCode);
                        functionEdit.Param[3].ObjectValue = string.Empty;
                    }
                    else
                    {
                        functionEdit.Param[1].ObjectValue = "edit";
                        // A new record gets a negated id from GetULink31 as its active link.
                        OutcomeInfoData.ActiveLink = new DocumentLink((-Allabex.Utilities.Utils.GetULink31()).ToString());

                        // New records without a filter, with a negative link, or with a
                        // FILTER_STR1 filter where FILTER_STR2 exists break to the base handler.
                        // Inventory cards are the exception: they continue with an empty link.
                        if (string.IsNullOrEmpty(filter))
                        {
                            if (((DocumentIdentifier)Identifier).ObjectCode == "INVENTORY_CARD")
                                functionEdit.Param[3].ObjectValue = string.Empty;
                            else
                                break;
                        }

                        string link = GetLinkFormFilter(filter);
                        functionEdit.Name = "EditDocSVSmeta";
                        if (link.IsNegative())
                        {
                            if (((DocumentIdentifier)Identifier).ObjectCode == "INVENTORY_CARD")
                                link = string.Empty;
                            else
                                break;
                        }

                        if (OutcomeInfoData.Outcome.ToDataTable().Columns.IndexOf("FILTER_STR2") >= 0 && !string.IsNullOrEmpty(filter) && filter.Contains("FILTER_STR1 "))
                        {
                            if (((DocumentIdentifier)Identifier).ObjectCode == "INVENTORY_CARD")
                                link = string.Empty;
                            else
                                break;
                        }

                        functionEdit.Param[3].ObjectValue = link;
                    }
                    // DEP_LINK is appended to both lists. For example, names "@nLinkUp" and values
                    // "5" become "@nLinkUp,@DEP_LINK" and "5,<department link>".
                    if (!depLink.IsNullOrDBNullOrEmpty())
                    {
                        functionEdit.Param[2].ObjectValue = functionEdit.Param[2].ObjectValue?.ToString() + ",@DEP_LINK";
                        functionEdit.Param[3].ObjectValue = functionEdit.Param[3].ObjectValue?.ToString() + "," + depLink;
                    }
                    functionEdit.Param[4].ObjectValue = IsSelecting;
                    DictionaryArguments args = new DictionaryArguments
                                                    {
                                                        ControlSchema = m_schemaEdit,
                                                        ControlStateInfo = new ControlStateInfo() { State = ControlState.Browse }
                                                    };
                    // The edit request is handed to DictionaryCallEvent listeners. Returning here
                    // skips the base tool handler for every path that reaches this point.
                    if (DictionaryCallEvent != null)
                        DictionaryCallEvent(this, args);
                    return;
            }

            await base.OnToolClickAsync(sender, e);
        }

        /// <summary>
        /// Copies the active data row into a new case-insensitive dictionary with upper-cased
        /// column names. It returns false, and leaves the previous DataRow in place, when no data
        /// row is active.
        /// </summary>
        private bool GetActiveRowData()
        {
            UltraGridRow ultraRow = base.Grid.UltraGrid.ActiveRow;
            if (ultraRow == null || !ultraRow.IsDataRow)
            {
                return false;
            }
            DataRow dataRow = GridUtils.GetDataRow(ultraRow);
            OutcomeInfoData.DataRow = new Allabex.Utilities.Serialization.SerializableDictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            foreach (DataColumn dc in dataRow.Table.Columns)
            {
                OutcomeInfoData.DataRow.Add(dc.ColumnName.ToUpper(), dataRow[dc.ColumnName]);
            }
            return true;
        }

        

        /// <summary>
        /// Detaches everything BeforeDraw and SearchCompleted attached, then closes the search
        /// form, so the shared GridUtils events and the form no longer call into this closed view.
        /// </summary>
        protected override void OnFormViewClosed(FormClosedEventArgs e)
        {
            base.Grid.UltraGrid.AfterRowActivate -= grid_AfterRowActivate;
            GridUtils.CellChecked -= OnCellChange;
            GridUtils.BatchCellCheckFinished -= OnBatchCellCheckFinished;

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
        /// Remembers where the search form was, so SearchCompleted can reopen it at the same place.
        /// </summary>
        private void searchForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            m_locationFormSearch = ((Form)sender).Location;
            m_searchForm.FormClosed -= searchForm_FormClosed;
            m_searchForm = null;
        }

        /// <summary>
        /// ActivateRowEH fires only when the new active row is a data row. It carries the found-row
        /// mark and right link set by ActivateRowAndRightRow.
        /// </summary>
        private void grid_AfterRowActivate(object sender, EventArgs e)
        {
            if (GetActiveRowData())
            {
                ViewEventUtils.Fire(ActivateRowEH, this, new ActivateRightRowEventArgs(m_selectFoundRow, m_rightLink));
            }
        }

        public override async Task RefreshViewAsync(IViewState viewState, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The filter is captured before the base refresh rebinds the grid. It falls back to
            // m_filter2 when the grid is not bound to a DataTable.
            DataTable dataTable = base.Grid.UltraGrid.DataSource as DataTable;
            string filter = dataTable != null ? dataTable.DefaultView.RowFilter : m_filter2;
            // All loaded parts are forgotten, and only the @LINK_SELF part is recorded again with
            // the stored node type and subdivision flag.
            m_loadedLinks.Clear();
            if (Identifier.ObjectParameters != null && Identifier.ObjectParameters.Dictionary.ContainsKey("@LINK_SELF"))
                PartLoaded(Identifier.ObjectParameters.Dictionary["@LINK_SELF"].ToString(), m_nodeType, m_subdiv, false);

            // When a remembered sort filter exists and the current filter has no link or is empty,
            // the remembered one is reapplied instead.
            if (!string.IsNullOrEmpty(m_filter))
            {
                string link = GetLinkFormFilter(filter);
                if (link == null || string.IsNullOrEmpty(filter))
                    filter = m_filter;
            }

            await base.RefreshViewAsync(viewState, cancellationToken);

            // Reapplies the filter with the stored server settings, no right link and no
            // selecting, so a refresh never closes the view.
            SetFilterDataSource(filter, m_useServerFilter, m_subdiv, m_parentGroupLinks, m_nodeType, null, false);
        }

        /// <summary>
        /// Applies a transparent fog and starts the animation, only when the host is a
        /// WinHostContainer. UnFreezeView undoes this and clears the host title and control box.
        /// </summary>
        public void FreezeView()
        {
            if (HostContainer is Allabex.Core.WinViews.Abstract.WinHostContainer.WinHostContainer)
            {
                Allabex.Core.WinViews.Abstract.WinHostContainer.WinHostContainer hostContainer
                    = (Allabex.Core.WinViews.Abstract.WinHostContainer.WinHostContainer)HostContainer;
                hostContainer.FogAlpha = Infragistics.Win.Alpha.Transparent;
                hostContainer.FogAlphaLevel = 0;
                hostContainer.Fog();
                hostContainer.Show();
                hostContainer.StartAnimation();
            }
        }

        public void UnFreezeView()
        {
            if (HostContainer is Allabex.Core.WinViews.Abstract.WinHostContainer.WinHostContainer)
            {
                Allabex.Core.WinViews.Abstract.WinHostContainer.WinHostContainer hostContainer
                    = (Allabex.Core.WinViews.Abstract.WinHostContainer.WinHostContainer)HostContainer;
                hostContainer.FogAlpha = Infragistics.Win.Alpha.Default;
                hostContainer.FogAlphaLevel = 100;
                hostContainer.Text = string.Empty;
                hostContainer.ControlBoxVisibility = Allabex.Core.WinViews.Abstract.WinHostContainer.WinHostContainer.ControlBoxVisibilityEnum.None;
                hostContainer.Unfog();
                hostContainer.StopAnimation();
            }
        }

        /// <summary>
        /// Returns the copy count as a one-element array, or null when the dialog is closed without
        /// OK.
        /// </summary>
        public object[] ShowCopyOs()
        {
            using (FormOsCountCopy dialog = new FormOsCountCopy(){StartPosition = FormStartPosition.CenterParent})
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    return new object[] { dialog.ksNumericOsCount.Value };
            }
            return null;
        }
    }
}
