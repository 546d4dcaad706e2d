/*
 * SelectNodeView is a Windows Forms control that places a table and relation diagram part above a
 * query grid and connects both to a select-node view model. Initialize takes handlers off the
 * current model, binds the new one, passes the selection data and display-name callbacks to the
 * parts, and then subscribes again. User edits in the diagram part go straight to view model
 * methods. The model raises events back, and the view answers them with warning prompts, a join
 * editor or error messages. Between BeforeUpdate and AfterUpdate the layout stays suspended. After
 * each update the grid's column lookup is rebuilt from the model's selection tree.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CYMENEX.DataAccess.UI.Localization;
using CYMENEX.DataAccess.DataFederation;
using CYMENEX.DataAccess.Native.DataFederation.QueryBuilder;
using CYMENEX.DataAccess.UI.Native.Sql.QueryBuilder;
using QueryBuilder = CYMENEX.DataAccess.Native.DataFederation.QueryBuilder;

namespace CYMENEX.DataAccess.UI.Native.DataFederation {
    /// <summary>
    /// ToolboxItem(false) keeps this control out of the designer toolbox, because it only works
    /// after Initialize has supplied a view model.
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    public class SelectNodeView : QueryNodeViewBase {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Upper part: its add, remove, relation and column-tick events are wired in
        /// InitializeComponent and forwarded to the view model.
        /// </summary>
        SelectionViewPart selectionViewPart;
        /// <summary>
        /// Lower grid: its column lookup is refreshed at the end of Initialize and after every
        /// model update.
        /// </summary>
        SelectNodeGridView queryGridView;
        protected CYMENEX.XtraLayout.LayoutControl layoutControl1;
        CYMENEX.XtraLayout.LayoutControlGroup layoutControlGroup1;
        protected CYMENEX.XtraLayout.LayoutControlItem layoutControlItem2;
        /// <summary>
        /// At the design size of 750x490 the parts stack as selection 324, splitter 10 and grid
        /// 156, and these add up to the full 490 height.
        /// </summary>
        CYMENEX.XtraLayout.SplitterItem splitterItem1;
        protected CYMENEX.XtraLayout.LayoutControlItem layoutControlItem1;

        /// <summary>
        /// Hides the base property with a typed view of the same object: a null model stays null,
        /// and a model of another type throws InvalidCastException.
        /// </summary>
        protected new QueryBuilder.SelectNodeViewModel ViewModel { get { return (QueryBuilder.SelectNodeViewModel)base.ViewModel; } }
        public SelectNodeView() {
            InitializeComponent();
        }
        /// <summary>
        /// Unsubscribe runs before InitializeCore, so handlers come off the model ViewModel returns
        /// before rebinding. Subscribe runs last, so no model event reaches the view while its
        /// parts are half set up.
        /// </summary>
        public void Initialize(QueryBuilder.SelectNodeViewModel viewModel, IQueryBuilderUI queryBuilderUI) {
            Unsubscribe();
            InitializeCore(viewModel , queryBuilderUI);
            SuspendLayout();
            if(selectionViewPart != null) selectionViewPart.Initialize(viewModel.Selection, queryBuilderUI.StyleController, queryBuilderUI.GetTableDisplayName, queryBuilderUI.GetColumnDisplayName);
            if(queryGridView != null) {
                queryGridView.Initialize(viewModel.QueryGrid, queryBuilderUI);
                // Fills the lookup from the current selection right away instead of waiting for
                // the first AfterUpdate.
                queryGridView.RefreshColumnLookUp(ColumnLookUpData());
            }
            ResumeLayout();
            selectionViewPart.Rebuild();
            Subscribe();
        }

        /// <summary>
        /// Each handler added here must have a matching removal in Unsubscribe, or repeated
        /// Initialize calls would leave handlers on old models.
        /// </summary>
        void Subscribe() {
            if(ViewModel != null) {
                ViewModel.BeforeUpdate += OnBeforeUpdate;
                ViewModel.AfterUpdate += OnAfterUpdate;
                ViewModel.RelationUpdatingConfirmation += OnRelationUpdatingConfirmation;
                ViewModel.RequestJoinEditor += OnRequestJoinEditor;
                ViewModel.TablesRemovingConfirmation += OnTablesRemovingConfirmation;
                ViewModel.CircularRelationWarning += OnCircularRelationWarning;
            }
        }
        /// <summary>
        /// The handlers below answer the model by writing results into the event args (Confirmed,
        /// JoinEditor) or by showing an error.
        /// </summary>
        void OnCircularRelationWarning(object sender, QueryBuilder.CircularRelationWarningEventArgs e) {
            CircularRelationWarning(e.ParentTableName, e.ParentColumnName, e.NestedTableName, e.NestedColumnName);
        }
        void OnTablesRemovingConfirmation(object sender, QueryBuilder.TablesRemovingConfirmationEventArgs e) {
            e.Confirmed = ConfirmTablesRemoving(e.TableNames);
        }
        void OnRequestJoinEditor(object sender, QueryBuilder.RequestJoinEditorEventArgs e) {
            e.JoinEditor = CreateJoinEditorView();
        }
        void OnRelationUpdatingConfirmation(object sender, QueryBuilder.RelationUpdatingConfirmationEventArgs e) {
            e.Confirmed = ConfirmJoinTypeUpdating(e.ParentTableName, e.NestedTableName);
        }
        void Unsubscribe() {
            if(ViewModel != null) {
                ViewModel.BeforeUpdate -= OnBeforeUpdate;
                ViewModel.AfterUpdate -= OnAfterUpdate;
                ViewModel.RelationUpdatingConfirmation -= OnRelationUpdatingConfirmation;
                ViewModel.RequestJoinEditor -= OnRequestJoinEditor;
                ViewModel.TablesRemovingConfirmation -= OnTablesRemovingConfirmation;
                ViewModel.CircularRelationWarning -= OnCircularRelationWarning;
            }
        }
        /// <summary>
        /// Works as a pair with OnAfterUpdate: if the model raises BeforeUpdate without
        /// AfterUpdate, layout stays suspended.
        /// </summary>
        void OnBeforeUpdate(object sender, System.EventArgs e) {
            SuspendLayout();
        }
        /// <summary>
        /// Resumes layout first, then rebuilds the lookup and the diagram from the now-updated
        /// selection.
        /// </summary>
        void OnAfterUpdate(object sender, System.EventArgs e) {
            ResumeLayout();
            queryGridView.RefreshColumnLookUp(ColumnLookUpData());
            selectionViewPart.Rebuild();
        }
        void OnAddTable(object sender, SourceEventArgs e) {
            AddTable(e.Source, e.TableName);
        }
        protected override void AddTable(Source source, string tableName) {
            ViewModel.AddTable(source, tableName);
        }
        void OnRemoveTable(object sender, SourceEventArgs e) {
            RemoveTable(e.Source, e.TableName);
        }
        protected override void RemoveTable(Source source, string tableName) {
            ViewModel.RemoveTable(source, tableName);
        }
        /// <summary>
        /// The three relation handlers pass the parent and nested table and column from the diagram
        /// event to the model unchanged.
        /// </summary>
        void OnAddRelation(object sender, RelationEventArgs e) {
            ViewModel.AddRelation(e.ParentTable, e.ParentColumn, e.NestedTable, e.NestedColumn);
        }
        void OnEditRelation(object sender, RelationEventArgs e) {
            ViewModel.EditRelation(e.ParentTable, e.ParentColumn, e.NestedTable, e.NestedColumn);
        }
        void OnRemoveRelation(object sender, RelationEventArgs e) {
            ViewModel.RemoveRelation(e.ParentTable, e.ParentColumn, e.NestedTable, e.NestedColumn);
        }
        public void OnTableSetSelected(object sender, TableSetSelectedEventArgs e) {
            ViewModel.SetTableSelected(e.TableName, e.Selected);
        }
        public void OnAllColumnsSetSelected(object sender, AllColumnsSetSelectedEventArgs e) {
            ViewModel.SetAllColumnsSelected(e.TableName, e.Selected);
        }
        public void OnColumnSetSelected(object sender, ColumnSetSelectedEventArgs e) {
            ViewModel.SetColumnSelected(e.TableName, e.ColumnName, e.Selected);
        }
        void OnShowError(object sender, ShowMessageEventArgs e) {
            QueryBuilderUI.ShowError(e.Message);
        }
        JoinEditorView CreateJoinEditorView() {
            return new JoinEditorView(this, LookAndFeel, QueryBuilderUI.DisplayNameProvider);
        }
        /// <summary>
        /// Unlike CreateJoinEditorView, this editor cannot add or remove items or change the right
        /// table, and it resizes when items are aligned.
        /// </summary>
        protected virtual JoinEditorView CreateRelationEditorView() {
            return new JoinEditorView(this, LookAndFeel, QueryBuilderUI.DisplayNameProvider) {
                AllowAddItems = false,
                AllowRemoveItems = false,
                AllowChangeRightTable = false,
                ChangeSizeOnAlignItems = true
            };
        }
        /// <summary>
        /// Each name becomes its display name with a tab and bullet in front; the entries are
        /// joined with a comma and line break and end with a period. For tables A and B the
        /// template's {0} gets "\t• A,\r\n\t• B.\r\n".
        /// </summary>
        bool ConfirmTablesRemoving(IEnumerable<string> tables) {
            return WarningAsk(string.Format(DataAccessUILocalizer.GetString(DataAccessUIStringId.DataSetEditorConfirmRemoveTables), string.Join(",\r\n", tables.Select(t => string.Format("\t• {0}", QueryBuilderUI.GetTableDisplayName(t)))) + ".\r\n"));
        }
        bool ConfirmJoinTypeUpdating(string parentTableName, string nestedTableName) {
            return WarningAsk(string.Format(DataAccessUILocalizer.GetString(DataAccessUIStringId.SelectNodeViewConfirmJoinTypeUpdating), QueryBuilderUI.GetTableDisplayName(parentTableName), QueryBuilderUI.GetTableDisplayName(nestedTableName)));
        }
        /// <summary>
        /// Every confirmation in this view goes through here, so all of them share one caption and
        /// a warning icon; the result of Ask is the confirmation.
        /// </summary>
        bool WarningAsk(string question) {
            return QueryBuilderUI.Ask(question, DataAccessUILocalizer.GetString(DataAccessUIStringId.DataSetEditorQuestionCaption), MessageBoxIcon.Warning);
        }
        /// <summary>
        /// A circular relation is shown as an error rather than a question; both tables and both
        /// columns appear by display name.
        /// </summary>
        void CircularRelationWarning(string parentTableName, string parentColumnName, string nestedTableName, string nestedColumnName) {
            QueryBuilderUI.ShowError(string.Format(DataAccessUILocalizer.GetString(DataAccessUIStringId.DataSetEditorCircularRelationWarning), QueryBuilderUI.GetTableDisplayName(parentTableName), QueryBuilderUI.GetColumnDisplayName(parentTableName, parentColumnName), QueryBuilderUI.GetTableDisplayName(nestedTableName), QueryBuilderUI.GetColumnDisplayName(nestedTableName, nestedColumnName)));
        }
        /// <summary>
        /// A lazy iterator, so the selection is read again each time the grid enumerates it. A
        /// global all-columns item comes first only when the selection is not empty. Then each root
        /// node (Parent == -1) yields one item per direct child: an empty child name means all
        /// columns of that table. Example: Orders (Id 1, root), "" (parent 1) and "Total" (parent
        /// 1) give All, All(Orders), Column(Orders, Total). Deeper nodes are never yielded.
        /// </summary>
        IEnumerable<ColumnLookUpDataItem> ColumnLookUpData() {
            if(ViewModel.Selection.Any())
                yield return new AllColumnsLookUpDataItem();
            foreach(SelectionItemData tableNode in ViewModel.Selection.Where(node => node.Parent == -1)) {
                var tableName = tableNode.Name;
                foreach(var node in ViewModel.Selection.Where(node => node.Parent == tableNode.Id)) {
                    if(string.IsNullOrEmpty(node.Name))
                        yield return new AllColumnsLookUpDataItem(tableName);
                    else
                        yield return new ColumnLookUpDataItem(tableName, node.Name);
                }
            }
        }
        /// <summary>
        /// Detaches the selection part's handlers before the components container and the base
        /// control are disposed.
        /// </summary>
        protected override void Dispose(bool disposing) {
            selectionViewPart.AddTable -= OnAddTable;
            selectionViewPart.RemoveTable -= OnRemoveTable;
            selectionViewPart.AddRelation -= OnAddRelation;
            selectionViewPart.RemoveRelation -= OnRemoveRelation;
            selectionViewPart.EditRelation -= OnEditRelation;
            selectionViewPart.ShowError -= OnShowError;
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        void InitializeComponent() {
            this.queryGridView = new SelectNodeGridView();
            this.selectionViewPart = new SelectionViewPart();
            this.layoutControl1 = new CYMENEX.XtraLayout.LayoutControl();
            this.layoutControlGroup1 = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.layoutControlItem2 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.splitterItem1 = new CYMENEX.XtraLayout.SplitterItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // queryGridView
            // 
            this.queryGridView.Location = new System.Drawing.Point(0, 334);
            this.queryGridView.Name = "queryGridView";
            this.queryGridView.Size = new System.Drawing.Size(750, 156);
            this.queryGridView.TabIndex = 18;
            // 
            // selectionViewPart
            // 
            this.selectionViewPart.Location = new System.Drawing.Point(0, 0);
            this.selectionViewPart.Name = "selectionViewPart";
            this.selectionViewPart.Size = new System.Drawing.Size(750, 324);
            this.selectionViewPart.TabIndex = 17;
            this.selectionViewPart.AddTable += new System.EventHandler<SourceEventArgs>(OnAddTable);
            this.selectionViewPart.RemoveTable += new System.EventHandler<SourceEventArgs>(OnRemoveTable);
            this.selectionViewPart.AddRelation += new System.EventHandler<RelationEventArgs>(OnAddRelation);
            this.selectionViewPart.RemoveRelation += new System.EventHandler<RelationEventArgs>(OnRemoveRelation);
            this.selectionViewPart.EditRelation += new System.EventHandler<RelationEventArgs>(OnEditRelation);
            this.selectionViewPart.ColumnSetSelected += new System.EventHandler<ColumnSetSelectedEventArgs>(OnColumnSetSelected);
            this.selectionViewPart.TableSetSelected += new System.EventHandler<TableSetSelectedEventArgs>(OnTableSetSelected);
            this.selectionViewPart.AllColumnsSetSelected += new System.EventHandler<AllColumnsSetSelectedEventArgs>(OnAllColumnsSetSelected);
            this.selectionViewPart.ShowError += new System.EventHandler<ShowMessageEventArgs>(OnShowError);
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.queryGridView);
            this.layoutControl1.Controls.Add(this.selectionViewPart);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Margin = new System.Windows.Forms.Padding(0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(750, 490);
            this.layoutControl1.TabIndex = 0;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem2,
            this.layoutControlItem1,
            this.splitterItem1});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(750, 490);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.queryGridView;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 334);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlItem2.Size = new System.Drawing.Size(750, 156);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.selectionViewPart;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlItem1.Size = new System.Drawing.Size(750, 324);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // splitterItem1
            // 
            this.splitterItem1.AllowHotTrack = true;
            this.splitterItem1.Location = new System.Drawing.Point(0, 324);
            this.splitterItem1.Name = "splitterItem1";
            this.splitterItem1.Size = new System.Drawing.Size(750, 10);
            // 
            // SelectNodeView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.layoutControl1);
            this.Name = "SelectNodeView";
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
