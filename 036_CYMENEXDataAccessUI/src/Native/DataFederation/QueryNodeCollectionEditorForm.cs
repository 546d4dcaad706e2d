/*
 * Lets the user manage a collection of query nodes: a grid lists the queries by alias, and the
 * focused one is edited either in a query builder view working on a clone, or shown read-only as
 * SQL text when it cannot be built visually. Focus changes, OK, Add and Delete all pass through
 * EditQuery, which loads a query, and SaveActiveQuery, which swaps the edited clone back into the
 * collection. BeforeLeaveRow keeps focus on a row while the builder's model fails validation; Add
 * and Delete detach it while they move focus themselves. Renames made in the grid also update
 * relations in the owning federation data source.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using CYMENEX.LookAndFeel;
using CYMENEX.Utils.Menu;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.XtraGrid.Localization;
using CYMENEX.XtraGrid.Views.Base;
using CYMENEX.XtraGrid.Views.Grid;
using CYMENEX.XtraGrid.Views.Grid.ViewInfo;
using CYMENEX.DataAccess.DataFederation;
using CYMENEX.DataAccess.Native;
using CYMENEX.DataAccess.Native.DataFederation;
using CYMENEX.DataAccess.Native.DataFederation.QueryBuilder;
using CYMENEX.DataAccess.UI.ExpressionEditor;
using CYMENEX.DataAccess.UI.Localization;
using CYMENEX.DataAccess.UI.DataFederation;
using CYMENEX.DataAccess.UI.Wizard;
using CYMENEX.DataAccess.Wizard;
using CYMENEX.DataAccess.Wizard.Presenters;

namespace CYMENEX.DataAccess.UI.Native.DataFederation {
    public partial class QueryNodeCollectionEditorForm : XtraForm {
        /// <summary>
        /// The collection passed in and bound to the grid; Queries reads the same collection back
        /// through the grid view.
        /// </summary>
        readonly QueryNodeCollection queryCollection;
        readonly ManageQueryContext context;
        /// <summary>
        /// Null while no query is loaded or while the focused query is shown as text, which makes
        /// ActiveQuery null and skips validation.
        /// </summary>
        IQueryBuilderUIViewModel viewModel;
        readonly string dataSourceName;

        public QueryNodeCollection Queries {
            get {
                return (QueryNodeCollection)gridView.DataSource;
            }
        }

        /// <summary>
        /// This is the clone being edited in the builder, not the row stored in the collection.
        /// </summary>
        QueryNode ActiveQuery {
            get {
                return viewModel?.QueryNodeViewModel.Query;
            }
        }

        public QueryNodeCollectionEditorForm() {
            InitializeComponent();
            LocalizeComponent();
        }

        /// <summary>
        /// The context must not be null, because its look-and-feel is read at once. Handlers are
        /// wired only here, so a form made with the parameterless constructor has controls but no
        /// behaviour.
        /// </summary>
        public QueryNodeCollectionEditorForm(QueryNodeCollection queryCollection, string dataSourceName, ManageQueryContext context) : this() {
            this.context = context;
            LookAndFeel.ParentLookAndFeel = context.LookAndFeel;
            this.queryCollection = queryCollection;
            this.dataSourceName = dataSourceName;
            btnAdd.Click += btnAdd_Click;
            repositoryItemButtonCopy.Buttons[0].Click += RepositoryItemButtonCopy_Click;
            repositoryItemButtonDelete.Buttons[0].Click += RepositoryItemButtonDelete_Click;
            gridControl.DataSource = queryCollection;
            gridView.ValidatingEditor += gridView_ValidatingEditor;
            gridView.PopupMenuShowing += GridViewPopupMenuShowing;
            gridView.FocusedRowChanged += GridViewOnFocusedRowChanged;
            gridView.MouseDown += GridView_MouseDown;
            gridView.CustomDrawCell += GridView_CustomDrawCell;
            gridView.HiddenEditor += GridView_HiddenEditor;
            gridView.BeforeLeaveRow += GridView_BeforeLeaveRow;
            // With an empty collection nothing is loaded and viewModel stays null.
            var query = queryCollection.FirstOrDefault();
            if (query != null) {
                EditQuery(query);
            }
        }

        void LocalizeComponent() {
            btnCancel.Text = DataAccessUILocalizer.GetString(DataAccessUIStringId.CaptionCancel);
            gridColumnName.Caption = DataAccessUILocalizer.GetString(DataAccessUIStringId.CaptionName);
            btnOk.Text = DataAccessUILocalizer.GetString(DataAccessUIStringId.CaptionOk);
            btnAdd.Text = DataAccessUILocalizer.GetString(DataAccessUIStringId.BtnText_QueryEditor_AddQuery);
            Text = DataAccessUILocalizer.GetString(DataAccessUIStringId.WindowTitle_QueryEditor_Edit);
        }

        /// <summary>
        /// Only the name column ever opens an editor, so this handles renames. The comparison is
        /// ordinal, so "Query" to "query" counts as a rename, while an unchanged name does nothing.
        /// </summary>
        void gridView_ValidatingEditor(object sender, CYMENEX.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e) {
            var query = (QueryNode)gridView.GetRow(gridView.FocusedRowHandle);
            var prevName = query.ActualName;
            var newName = (string)e.Value;
            if (string.Equals(prevName, newName, StringComparison.Ordinal))
                return;
            UpdateQueryName(query, prevName, newName);
        }

        /// <summary>
        /// Removes only the sort and best-fit entries from column and group menus; items without a
        /// GridStringId tag are left as they are.
        /// </summary>
        void GridViewPopupMenuShowing(object sender, PopupMenuShowingEventArgs e) {
            switch (e.MenuType) {
                case GridMenuType.Column:
                case GridMenuType.Group:
                    foreach (DXMenuItem item in ((DXSubMenuItem)e.Menu).Items) {
                        if (item.Tag is GridStringId) {
                            var id = (GridStringId)item.Tag;
                            switch (id) {
                                case GridStringId.MenuColumnSortAscending:
                                case GridStringId.MenuColumnSortDescending:
                                case GridStringId.MenuColumnClearSorting:
                                case GridStringId.MenuColumnBestFit:
                                case GridStringId.MenuColumnBestFitAllColumns:
                                    item.Visible = false;
                                    break;
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// PostEditor commits an open rename first; if that fails, nothing is saved or loaded.
        /// Saving must come before EditQuery, because SaveActiveQuery reads ActiveQuery from the
        /// old view model, which EditQuery replaces.
        /// </summary>
        void GridViewOnFocusedRowChanged(object sender, FocusedRowChangedEventArgs e) {
            if (gridView.PostEditor()) {
                var prevQuery = (QueryNode)gridView.GetRow(e.PrevFocusedRowHandle);
                SaveActiveQuery(prevQuery);
                gridView.RefreshData();
                var activeQuery = (QueryNode)gridView.GetRow(gridView.FocusedRowHandle);
                EditQuery(activeQuery);
            }
        }

        /// <summary>
        /// Marking the cell handled skips its default painting, so the copy and delete buttons
        /// appear only on the focused row.
        /// </summary>
        void GridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e) {
            if (e.Column == gridColumnDeleteButton && e.RowHandle != gridView.FocusedRowHandle) {
                e.Handled = true;
            }
            if (e.Column == gridColumnCopyButton && e.RowHandle != gridView.FocusedRowHandle) {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Puts the name column back to read-only once the editor closes, so only a double click
        /// can start a rename.
        /// </summary>
        void GridView_HiddenEditor(object sender, EventArgs e) {
            gridColumnName.OptionsColumn.AllowEdit = false;
        }

        /// <summary>
        /// Handling the mouse-down stops the grid from opening the name editor on a single click. A
        /// left double click enables editing just long enough to show the editor.
        /// </summary>
        void GridView_MouseDown(object sender, MouseEventArgs e) {
            var view = sender as GridView;
            var hitInfo = view.CalcHitInfo(e.Location);
            if (hitInfo.InRowCell && hitInfo.Column == gridColumnName) {
                view.FocusedRowHandle = hitInfo.RowHandle;
                view.FocusedColumn = hitInfo.Column;

                CYMENEX.Utils.DXMouseEventArgs.GetMouseArgs(e).Handled = true;
                if(e.Clicks == 2 && e.Button == MouseButtons.Left) {
                    gridColumnName.OptionsColumn.AllowEdit = true;
                    view.ShowEditor();
                }
            }
        }

        void GridView_BeforeLeaveRow(object sender, RowAllowEventArgs e) {
            var activeQuery = ActiveQuery;
            if (activeQuery == null)
                return;
            // Setting Allow to false keeps focus on the current row, so an invalid query cannot be
            // left behind.
            if (ValidateQuery(activeQuery, Queries[e.RowHandle].ActualName))
                return;
            e.Allow = false;
        }

        /// <summary>
        /// Layout is suspended across the visibility changes; the finally block resumes it even on
        /// the early returns.
        /// </summary>
        void EditQuery(QueryNode query) {
            layoutControl1.SuspendLayout();
            try {
                // With no query, the builder item stays in the layout but its content is hidden,
                // leaving an empty area.
                if (query == null) {
                    layoutControlItemQueryBuilder.Visibility = CYMENEX.XtraLayout.Utils.LayoutVisibility.Always;
                    layoutControlItemQueryBuilder.ContentVisible = false;
                    layoutControlItemQueryText.Visibility = CYMENEX.XtraLayout.Utils.LayoutVisibility.Never;
                    viewModel = null;
                    return;
                }
                // A query that neither validates for building nor is empty is shown as its
                // serialized SQL in the read-only memo instead of the builder.
                if (!(QueryNodeBuildingValidator.Validate(query) || QueryNodeBuildingValidator.IsEmpty(query))) {
                    layoutControlItemQueryBuilder.Visibility = CYMENEX.XtraLayout.Utils.LayoutVisibility.Never;
                    layoutControlItemQueryText.Visibility = CYMENEX.XtraLayout.Utils.LayoutVisibility.Always;
                    memoEditQueryText.Text = QueryNodeSelectSqlSerializer.Serialize(query);
                    viewModel = null;
                    return;
                }
                // The builder edits a clone, so the collection keeps the original until
                // SaveActiveQuery swaps it in.
                viewModel = new QueryBuilderViewModel(context.DataSourcesProvider,
                    (QueryNode)JoinNodeCloneAssistant.Clone(query),
                    query.Owner.Parent.Sources.ToList(),
                    ExpressionEditorContextHelperUI.CreateContext(LookAndFeel));
                queryBuilder.Initialize(viewModel, null, context.WizardContext.CreateExceptionHandler(ExceptionHandlerKind.LogThenRethrow));
                layoutControlItemQueryBuilder.Visibility = CYMENEX.XtraLayout.Utils.LayoutVisibility.Always;
                layoutControlItemQueryBuilder.ContentVisible = true;
                layoutControlItemQueryText.Visibility = CYMENEX.XtraLayout.Utils.LayoutVisibility.Never;
            } finally {
                layoutControl1.ResumeLayout();
            }
        }

        /// <summary>
        /// Example: the original at index 2 with alias "Orders" is removed, the clone gets alias
        /// "Orders" and is inserted at index 2. The alias is copied because renames change the row
        /// in the collection, not the clone. If either query is null or the two compare equal, the
        /// collection is untouched.
        /// </summary>
        void SaveActiveQuery(QueryNode prevQuery) {
            var activeQuery = ActiveQuery;
            if (prevQuery != null && activeQuery != null && !JoinNodeEqualityComparer.Equals(prevQuery, activeQuery)) {
                var index = Queries.IndexOf(prevQuery);
                var alias = prevQuery.Alias;
                Queries.Remove(prevQuery);
                activeQuery.Alias = alias;
                Queries.Insert(index, activeQuery);
            }
        }

        /// <summary>
        /// The current query is validated before anything changes. BeforeLeaveRow is detached while
        /// focus jumps to the new last row, and that focus change saves the previous query and
        /// loads the new one.
        /// </summary>
        void btnAdd_Click(object sender, EventArgs e) {
            var selected = (QueryNode)gridView.GetRow(gridView.FocusedRowHandle);
            var activeQuery = ActiveQuery;
            if (activeQuery != null && !ValidateQuery(activeQuery, selected.ActualName))
                return;
            gridView.BeforeLeaveRow -= GridView_BeforeLeaveRow;
            // The name starts from "Query" and avoids every current ActualName.
            var name = GenerateUniqueQueryName("Query");
            var query = new SelectNode { Alias = name };
            Queries.Add(query);
            gridView.RefreshData();
            gridView.FocusedRowHandle = gridView.RowCount - 1;
            gridView.BeforeLeaveRow += GridView_BeforeLeaveRow;
        }

        bool ValidateQuery(QueryNode activeQuery, string queryName) {
            // An empty or null message means valid; any other text is shown as a warning and the
            // caller stops.
            var validateMessage = FederatedQueryBuilderRunnerBase.Validate(viewModel, dataSourceName);
            if(string.IsNullOrEmpty(validateMessage)) {
                return true;
            }
            XtraMessageBox.Show(this, validateMessage, DataAccessUILocalizer.GetString(DataAccessUIStringId.CaptionErrorMessageTitle), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
        }

        /// <summary>
        /// The copy is made from the collection's row, so builder edits not yet saved are not
        /// included. The copy is appended under a name unique among all ActualNames, and focus does
        /// not move.
        /// </summary>
        void RepositoryItemButtonCopy_Click(object sender, EventArgs e) {
            if (gridView.SelectedRowsCount < 0) return;
            var srcNode = (QueryNode)gridView.GetRow(gridView.FocusedRowHandle);
            if (srcNode == null)
                return;
            var copyNode = (QueryNode)JoinNodeCloneAssistant.Clone(srcNode);
            copyNode.Alias = NameGenerator.GenerateUniqueName(copyNode.ActualName, (n) => Queries.Any(q => q.ActualName == n));
            Queries.Add(copyNode);
            gridView.RefreshData();
        }

        /// <summary>
        /// Example: with three queries, deleting index 2 leaves two, and Min(1, 2) opens
        /// Queries[1]; deleting the last query calls EditQuery with null.
        /// </summary>
        void RepositoryItemButtonDelete_Click(object sender, EventArgs e) {
            if (gridView.SelectedRowsCount < 0) return;
            var node = (QueryNode)gridView.GetRow(gridView.FocusedRowHandle);
            if (node == null)
                return;
            // Detached so an invalid builder state cannot block moving off the deleted row.
            gridView.BeforeLeaveRow -= GridView_BeforeLeaveRow;
            var position = Queries.IndexOf(node);
            Queries.Remove(node);
            EditQuery(Queries.Count > 0 ? Queries[Math.Min(Queries.Count - 1, position)] : null);
            gridView.RefreshData();
            gridView.BeforeLeaveRow += GridView_BeforeLeaveRow;
        }

        void UpdateQueryName(QueryNode query, string oldName, string newName) {
            query.Alias = newName;
            // Relations are renamed only when the collection's parent is a FederationDataSource;
            // otherwise just the alias changes.
            var ds = queryCollection.Parent as FederationDataSource;
            if (ds != null) {
                ds.UpdateRelations(oldName, newName);
            }
        }

        string GenerateUniqueQueryName(string name) {
            // A snapshot of the current names is taken, so the check does not see later changes.
            return NameGenerator.GenerateUniqueName(name, new System.Collections.Generic.HashSet<string>(Queries.Select(q => q.ActualName)));
        }

        /// <summary>
        /// If validation fails, the dialog stays open. Otherwise the focused query's edits are
        /// written into the collection before DialogResult.OK closes the form.
        /// </summary>
        void btnOk_Click(object sender, EventArgs e) {
            var selected = (QueryNode)gridView.GetRow(gridView.FocusedRowHandle);
            if (ActiveQuery != null && !ValidateQuery(ActiveQuery, selected.ActualName))
                return;
            SaveActiveQuery(selected);
            DialogResult = DialogResult.OK;
        }
    }
}
