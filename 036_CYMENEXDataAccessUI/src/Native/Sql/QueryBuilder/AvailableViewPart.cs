/*
 * Shows the available tables and views in a read-only grid with no headers and a search box above
 * it, and turns user gestures into events for the query builder. The caller assigns an
 * AvailableItemData.List through DataSource. That list becomes the grid's source and is also the
 * list every handler indexes after mapping a row handle to a data source row. A double-click
 * raises AddTable, a focus change raises SelectTable, a left-button drag from a row starts a Copy
 * drag carrying an AvailableTable, and dropping a SelectedTable onto the control raises
 * RemoveTable. Columns, view options and all these handlers are set up only by Initialize, so it
 * has to run after construction, optionally between BeginInit and EndInit.
 */
using System;
using CYMENEX.DataAccess.UI.Native.Sql.QueryBuilder;
using CYMENEX.DataAccess.Native.Sql.QueryBuilder;

using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.XtraGrid.Columns;
using CYMENEX.XtraGrid.Views.Base;
using CYMENEX.XtraGrid.Views.Grid;
using CYMENEX.XtraGrid.Views.Grid.ViewInfo;
using CYMENEX.XtraLayout;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace CYMENEX.DataAccess.UI.Native.Sql.QueryBuilder
{
    /// <summary>
    /// Keeps the control out of the designer toolbox.
    /// </summary>
    [ToolboxItem(false)]
    public class AvailableViewPart : XtraUserControl, IAvailableViewPart
    {
        /// <summary>
        /// Container given to the owning constructors, which Initialize passes to the SVG image
        /// collection; it stays null when the parameterless constructor is used.
        /// </summary>
        private readonly IContainer owner;
        /// <summary>
        /// Optional mapper from a raw Name value to the text shown in the grid; when it is null,
        /// Initialize does not hook CustomColumnDisplayText and names appear as stored.
        /// </summary>
        private readonly Func<string, string> tableDisplayNameFunc;

        /// <summary>
        /// Created in code rather than by the designer; Initialize makes it the grid's main view in
        /// place of the designer's gridView1.
        /// </summary>
        protected readonly GridView gridViewTables;
        protected readonly RepositoryItemImageComboBox repositoryItemImageComboBoxNodeType;
        protected readonly GridColumn gridColName;
        protected readonly GridColumn gridColType;

        /// <summary>
        /// The same list that is bound to the grid; handlers index it with data source row indexes,
        /// so it has to stay in step with gridTables.DataSource, which the DataSource setter keeps
        /// true by assigning both.
        /// </summary>
        protected AvailableItemData.List viewModel;

        /// <summary>
        /// Builds the designer layout and creates the grid parts, but leaves owner null and the
        /// parts unconfigured until Initialize.
        /// </summary>
        public AvailableViewPart()
        {
            this.InitializeComponent();

            this.gridViewTables = new CYMENEX.XtraGrid.Views.Grid.GridView();
            this.repositoryItemImageComboBoxNodeType = new CYMENEX.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.gridColType = new CYMENEX.XtraGrid.Columns.GridColumn();
            this.gridColName = new CYMENEX.XtraGrid.Columns.GridColumn();
       }

        public AvailableViewPart(IContainer owner)
        {
			// Adds the control to the container before anything else, so a null owner throws at
			// this point.
			owner.Add(this);
			this.InitializeComponent();

			this.owner = owner;

            this.gridViewTables = new CYMENEX.XtraGrid.Views.Grid.GridView();
            this.repositoryItemImageComboBoxNodeType = new CYMENEX.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.gridTables.RepositoryItems.Add(this.repositoryItemImageComboBoxNodeType);
            this.gridColType = new CYMENEX.XtraGrid.Columns.GridColumn();
            this.gridColName = new CYMENEX.XtraGrid.Columns.GridColumn();
        }

        /// <summary>
        /// Chains to the container constructor, then stores the mapper; Initialize reads it to
        /// decide whether to attach the display-text hook, so this must happen before Initialize.
        /// </summary>
        public AvailableViewPart(IContainer owner, Func<string, string> tableDisplayNameFunc)
            : this(owner)
        {
            this.tableDisplayNameFunc = tableDisplayNameFunc;
        }

        AvailableItemData.List IAvailableViewPart.DataSource 
        { 
            get { return viewModel; }
            set 
            {
                viewModel = value;
                gridTables.DataSource = value; 
            } 
        }

        Control IViewPart.AsControl => this;

        /// <summary>
        /// Translates the focused row handle to a data source row index before indexing viewModel;
        /// a negative index yields null.
        /// </summary>
        public AvailableItemData Selected
        {
            get
            {
                int dataRowIndex = gridViewTables.GetDataSourceRowIndex(gridViewTables.FocusedRowHandle);
                if (dataRowIndex >= 0)
                    return viewModel[dataRowIndex];
                else
                    return null;
            }
        }

        public event EventHandler<TableEventArgs> RemoveTable;
        public event EventHandler<TableEventArgs> AddTable;
        public event EventHandler<TableSelectedEventArgs> SelectTable;

        /// <summary>
        /// Starts batch setup of the grid, the view and the image combo repository item; pair it
        /// with EndInit, which ends them in the same order.
        /// </summary>
        public void BeginInit()
        {
            ((System.ComponentModel.ISupportInitialize)(this.gridTables)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewTables)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxNodeType)).BeginInit();
        }

        public void EndInit()
        {
            ((System.ComponentModel.ISupportInitialize)(this.gridTables)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewTables)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxNodeType)).EndInit();
        }

        /// <summary>
        /// Configures the two columns, the view options, the type icons and every event
        /// subscription; each call subscribes all handlers again, so call it once.
        /// </summary>
        public virtual void Initialize()
        {
            // 
            // gridColType
            // 
            this.gridColType.ColumnEdit = this.repositoryItemImageComboBoxNodeType;
            // MinWidth, MaxWidth and Width are all 25, so the Type column stays a fixed strip that
            // shows only the icon.
            this.gridColType.FieldName = "Type";
            this.gridColType.MinWidth = 25;
            this.gridColType.MaxWidth = 25;
            this.gridColType.Name = "gridColType";
            this.gridColType.Visible = true;
            this.gridColType.VisibleIndex = 0;
            this.gridColType.Width = 25;
            // 
            // gridColName
            // 
            this.gridColName.FieldName = "Name";
            this.gridColName.Name = "gridColName";
            this.gridColName.Visible = true;
            this.gridColName.VisibleIndex = 1;
            // 
            // gridViewTables
            // 
            this.gridViewTables.Columns.AddRange(new CYMENEX.XtraGrid.Columns.GridColumn[] {
            this.gridColType,
            this.gridColName});
            this.gridViewTables.GridControl = this.gridTables;
            this.gridViewTables.Name = "gridViewTables";
            this.gridViewTables.OptionsBehavior.AllowAddRows = CYMENEX.Utils.DefaultBoolean.False;
            this.gridViewTables.OptionsBehavior.AllowDeleteRows = CYMENEX.Utils.DefaultBoolean.False;
            this.gridViewTables.OptionsBehavior.AllowFixedGroups = CYMENEX.Utils.DefaultBoolean.False;
            this.gridViewTables.OptionsBehavior.AllowIncrementalSearch = true;
            this.gridViewTables.OptionsBehavior.AutoPopulateColumns = false;
            this.gridViewTables.OptionsBehavior.AutoUpdateTotalSummary = false;
            this.gridViewTables.OptionsBehavior.Editable = false;
            this.gridViewTables.OptionsBehavior.KeepGroupExpandedOnSorting = false;
            this.gridViewTables.OptionsBehavior.ReadOnly = true;
            this.gridViewTables.OptionsCustomization.AllowColumnMoving = false;
            this.gridViewTables.OptionsCustomization.AllowColumnResizing = false;
            this.gridViewTables.OptionsCustomization.AllowFilter = false;
            this.gridViewTables.OptionsCustomization.AllowGroup = false;
            this.gridViewTables.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridViewTables.OptionsCustomization.AllowSort = false;
            this.gridViewTables.OptionsDetail.EnableMasterViewMode = false;
            this.gridViewTables.OptionsFilter.AllowColumnMRUFilterList = false;
            this.gridViewTables.OptionsFilter.AllowFilterEditor = false;
            this.gridViewTables.OptionsFind.AllowFindPanel = true;
            // Limits the find panel to the Name field, so typed text is not matched against the
            // Type column.
            this.gridViewTables.OptionsFind.FindFilterColumns = gridColName.FieldName;
            this.gridViewTables.OptionsHint.ShowCellHints = false;
            this.gridViewTables.OptionsHint.ShowColumnHeaderHints = false;
            this.gridViewTables.OptionsHint.ShowFooterHints = false;
            this.gridViewTables.OptionsLayout.Columns.AddNewColumns = false;
            this.gridViewTables.OptionsLayout.Columns.RemoveOldColumns = false;
            this.gridViewTables.OptionsLayout.Columns.StoreLayout = false;
            this.gridViewTables.OptionsMenu.EnableColumnMenu = false;
            this.gridViewTables.OptionsMenu.EnableFooterMenu = false;
            this.gridViewTables.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridViewTables.OptionsMenu.ShowAddNewSummaryItem = CYMENEX.Utils.DefaultBoolean.False;
            this.gridViewTables.OptionsMenu.ShowAutoFilterRowItem = false;
            this.gridViewTables.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            this.gridViewTables.OptionsMenu.ShowGroupSortSummaryItems = false;
            this.gridViewTables.OptionsMenu.ShowSplitItem = false;
            this.gridViewTables.OptionsNavigation.AutoMoveRowFocus = false;
            this.gridViewTables.OptionsNavigation.UseTabKey = false;
            this.gridViewTables.OptionsSelection.UseIndicatorForSelection = false;
            this.gridViewTables.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewTables.OptionsSelection.EnableAppearanceFocusedRow = true;
            this.gridViewTables.OptionsView.AllowHtmlDrawGroups = false;
            this.gridViewTables.OptionsView.GroupFooterShowMode = ((GroupFooterShowMode)(GroupFooterShowMode.Hidden));
            this.gridViewTables.OptionsView.ShowColumnHeaders = false;
            this.gridViewTables.OptionsView.ShowFilterPanelMode = CYMENEX.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridViewTables.OptionsView.ShowGroupPanel = false;
            this.gridViewTables.OptionsView.ShowHorizontalLines = CYMENEX.Utils.DefaultBoolean.False;
            this.gridViewTables.OptionsView.ShowIndicator = false;
            this.gridViewTables.FocusRectStyle = DrawFocusRectStyle.None;
            this.gridViewTables.OptionsView.ShowVerticalLines = CYMENEX.Utils.DefaultBoolean.False;
            // Bold or normal font per row, decided from the item's Shadowed flag.
            this.gridViewTables.RowStyle += new RowStyleEventHandler(gridViewTables_RowStyle);
            this.gridViewTables.FocusedRowChanged += new FocusedRowChangedEventHandler(gridViewTables_FocusedRowChanged);
            // MouseDown and MouseMove together decide when a row drag starts.
            this.gridViewTables.MouseDown += gridViewTables_MouseDown;
            this.gridViewTables.MouseMove += gridViewTables_MouseMove;
            this.gridViewTables.DoubleClick += gridViewTables_DoubleClick;
            // 
            // repositoryItemImageComboBoxNodeType
            // 
            this.repositoryItemImageComboBoxNodeType.Padding = new Padding(5, 0, 0, 0);
            this.repositoryItemImageComboBoxNodeType.GlyphAlignment = CYMENEX.Utils.HorzAlignment.Center;
            this.repositoryItemImageComboBoxNodeType.Name = "repositoryItemImageComboBoxNodeType";
            this.repositoryItemImageComboBoxNodeType.ReadOnly = true;
            // Both slots load the same image name, so tables and views share one icon; slots 0 and
            // 1 are the image indexes the items below refer to.
            this.repositoryItemImageComboBoxNodeType.SmallImages = new CYMENEX.Utils.SvgImageCollection(owner)
            {
                ImageHelper.GetSvgImage("Table"),
                ImageHelper.GetSvgImage("Table")
            };
            // Maps each NodeType value to a caption and image index; None and Column use -1, which
            // points at neither loaded image.
            this.repositoryItemImageComboBoxNodeType.Items.AddRange(new CYMENEX.XtraEditors.Controls.ImageComboBoxItem[] {
            new CYMENEX.XtraEditors.Controls.ImageComboBoxItem("None", AvailableItemData.NodeType.None, -1),
            new CYMENEX.XtraEditors.Controls.ImageComboBoxItem("Table", AvailableItemData.NodeType.Table, 0),
            new CYMENEX.XtraEditors.Controls.ImageComboBoxItem("View", AvailableItemData.NodeType.View, 1),
            new CYMENEX.XtraEditors.Controls.ImageComboBoxItem("Column", AvailableItemData.NodeType.Column, -1)});
            // 
            // gridControlAvailable
            // 
            this.gridTables.MainView = this.gridViewTables;
            // Overrides the name InitializeComponent gave the control.
            this.Name = "gridControlAvailable";
            this.gridTables.RepositoryItems.Add(this.repositoryItemImageComboBoxNodeType);
            // The code-created view joins the view collection; the designer's gridView1 stays in
            // it but is no longer the main view.
            this.gridTables.ViewCollection.Add(this.gridViewTables);
            // Drag handlers sit on the control itself, so a drop anywhere on it counts.
            this.DragDrop += OnDragDrop;
            this.DragOver += OnDragOver;
            // Hooked only when a mapper was supplied to the constructor.
            if (tableDisplayNameFunc != null)
                gridViewTables.CustomColumnDisplayText += gridViewTables_CustomColumnDisplayText;
        }

        /// <summary>
        /// Always reports true and discards any assigned value, so the control stays a drop target
        /// whatever callers set.
        /// </summary>
        public override bool AllowDrop
        {
            get { return true; }
            set { }
        }

        /// <summary>
        /// Raises RemoveTable for a dropped SelectedTable. The payload is read as a nullable
        /// SelectedTable, so other data gives null and raises nothing; with no subscribers the
        /// payload is not read at all.
        /// </summary>
        private void OnDragDrop(object sender, DragEventArgs e)
        {
            if (RemoveTable == null)
                return;

            var table = e.Data.GetData(typeof(SelectedTable)) as SelectedTable?;
            if (table != null)
                this.RemoveTable(this, new TableEventArgs(table.Value.TableName));
        }

        private void OnDragOver(object sender, DragEventArgs e)
        {
            // Offers Move only when a SelectedTable is present and refuses everything else.
            e.Effect = e.Data.GetDataPresent(typeof(SelectedTable)) ? DragDropEffects.Move : DragDropEffects.None;
        }

        /// <summary>
        /// Acts on the focused row, not on the point clicked, and the event carries the raw Name
        /// rather than mapped display text.
        /// </summary>
        private void gridViewTables_DoubleClick(object sender, EventArgs e)
        {
            if (this.AddTable == null)
                return;

            int dataRowIndex = gridViewTables.GetDataSourceRowIndex(gridViewTables.FocusedRowHandle);
            if (dataRowIndex < 0)
                return;

            var item = viewModel[dataRowIndex];
            this.AddTable(this, new TableEventArgs(item.Name));
        }

        private void gridViewTables_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            // Ignores changes that land on the same row handle again.
            if (e.FocusedRowHandle == e.PrevFocusedRowHandle)
                return;

            if (SelectTable == null)
                return;

            // A negative index raises nothing.
            int dataRowIndex = gridViewTables.GetDataSourceRowIndex(e.FocusedRowHandle);
            if (dataRowIndex >= 0)
            {
                var item = viewModel[dataRowIndex];
                this.SelectTable(this, new TableSelectedEventArgs(item));
            }
        }

        /// <summary>
        /// Press position and the Name under it, recorded on MouseDown and compared on MouseMove to
        /// decide whether a drag starts.
        /// </summary>
        Point lastMouseDownLocation;
        string lastMouseDownAvailableTable;

        private void gridViewTables_MouseDown(object sender, MouseEventArgs e)
        {
            lastMouseDownLocation = e.Location;
            lastMouseDownAvailableTable = GetAvailableTable(e.Location);
        }

        private void gridViewTables_MouseMove(object sender, MouseEventArgs e)
        {
            // Only a plain left-button drag counts; any held modifier key skips the check.
            if (e.Button == MouseButtons.Left && ModifierKeys == Keys.None)
            {
                if (lastMouseDownLocation != e.Location)
                {
                    var table = GetAvailableTable(e.Location);
                    // Example: a press on the Orders row followed by a move still over Orders
                    // starts a drag, while a move that already reads Customers does not. A press
                    // outside a data row stores null, so no drag can start from it.
                    if (table != null && table == lastMouseDownAvailableTable)
                    {
                        // The payload carries the raw Name value, untouched by the display mapper.
                        DoDragDrop(new AvailableTable(table), DragDropEffects.Copy);
                    }
                }
            }
        }

        private void gridViewTables_RowStyle(object sender, RowStyleEventArgs e)
        {
            int dataRowIndex = gridViewTables.GetDataSourceRowIndex(e.RowHandle);
            // Rows whose item is not Shadowed are bold; shadowed items and rows without a data
            // index keep the normal font.
            if (dataRowIndex >= 0 && !viewModel[dataRowIndex].Shadowed)
                e.Appearance.FontStyleDelta = FontStyle.Bold;
        }

        /// <summary>
        /// Returns the raw Name cell value of the data row under the point, or null when the point
        /// is not in a data row; it reads the value, not the display text, so the mapper never
        /// changes drag payloads.
        /// </summary>
        private string GetAvailableTable(Point location)
        {
            GridHitInfo info = gridViewTables.CalcHitInfo(location);
            if (info.InDataRow)
                return gridViewTables.GetRowCellValue(info.RowHandle, gridColName).ToString();
            else
                return null;
        }

        private void gridViewTables_CustomColumnDisplayText(object sender, CYMENEX.XtraGrid.Views.Base.CustomColumnDisplayTextEventArgs e)
        {
            // Rewrites only Name cells that have a value. The underlying data and values read
            // through GetRowCellValue stay unchanged; for example, a mapper that upper-cases would
            // show orders as ORDERS.
            if (e.Column == gridColName && e.Value != null)
                e.DisplayText = tableDisplayNameFunc(e.Value.ToString());
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.layoutControl = new LayoutControl();
            this.searchControlProcedures = new SearchControl();
            this.gridTables = new CYMENEX.XtraGrid.GridControl();
            this.gridView1 = new GridView();
            this.layoutGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.layoutItemTables = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItemSearch = new CYMENEX.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
            this.layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.searchControlProcedures.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridTables)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemTables)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemSearch)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl
            // 
            this.layoutControl.AllowCustomization = false;
            this.layoutControl.Controls.Add(this.searchControlProcedures);
            this.layoutControl.Controls.Add(this.gridTables);
            this.layoutControl.Dock = DockStyle.Fill;
            this.layoutControl.Location = new Point(0, 0);
            this.layoutControl.Name = "layoutControl";
            this.layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(504, 102, 650, 400);
            this.layoutControl.Root = this.layoutGroup;
            this.layoutControl.Size = new Size(150, 150);
            this.layoutControl.TabIndex = 1;
            // 
            // searchProcedures
            // 
            this.searchControlProcedures.Client = this.gridTables;
            this.searchControlProcedures.Location = new Point(0, 0);
            this.searchControlProcedures.Name = "searchControlProcedures";
            this.searchControlProcedures.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Repository.ClearButton(),
            new CYMENEX.XtraEditors.Repository.SearchButton()});
            this.searchControlProcedures.Properties.Client = this.gridTables;
            this.searchControlProcedures.Size = new Size(150, 20);
            this.searchControlProcedures.StyleController = this.layoutControl;
            this.searchControlProcedures.TabIndex = 20;
            // 
            // gridTables
            // 
            this.gridTables.Location = new Point(0, 25);
            this.gridTables.MainView = this.gridView1;
            this.gridTables.Name = "gridTables";
            this.gridTables.Size = new Size(150, 125);
            this.gridTables.TabIndex = 5;
            this.gridTables.ViewCollection.AddRange(new CYMENEX.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this.gridTables;
            this.gridView1.Name = "gridView1";
            // 
            // layoutGroup
            // 
            this.layoutGroup.GroupBordersVisible = false;
            this.layoutGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.layoutItemTables,
            this.layoutControlItemSearch});
            this.layoutGroup.Name = "Root";
            this.layoutGroup.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutGroup.Size = new Size(150, 150);
            this.layoutGroup.TextVisible = false;
            // 
            // gridTablesLayoutItem
            // 
            this.layoutItemTables.Control = this.gridTables;
            this.layoutItemTables.Location = new Point(0, 25);
            this.layoutItemTables.Name = "layoutItemTables";
            this.layoutItemTables.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutItemTables.Size = new Size(150, 125);
            this.layoutItemTables.TextSize = new Size(0, 0);
            this.layoutItemTables.TextVisible = false;
            // 
            // SearchProceduresLayoutItem
            // 
            this.layoutControlItemSearch.Control = this.searchControlProcedures;
            this.layoutControlItemSearch.Location = new Point(0, 0);
            this.layoutControlItemSearch.Name = "layoutControlItemSearch";
            this.layoutControlItemSearch.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 5);
            this.layoutControlItemSearch.Size = new Size(150, 25);
            this.layoutControlItemSearch.TextSize = new Size(0, 0);
            this.layoutControlItemSearch.TextVisible = false;
            // 
            // AvailableViewPart
            // 
            this.Controls.Add(this.layoutControl);
            this.Name = "AvailableViewPart";
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
            this.layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.searchControlProcedures.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridTables)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemTables)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemSearch)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        CYMENEX.XtraLayout.LayoutControl layoutControl;
        private CYMENEX.XtraEditors.SearchControl searchControlProcedures;
        /// <summary>
        /// Created by InitializeComponent, and the constructors and Initialize use it afterwards,
        /// so InitializeComponent has to run first.
        /// </summary>
        CYMENEX.XtraGrid.GridControl gridTables;
        private CYMENEX.XtraLayout.LayoutControlGroup layoutGroup;
        private CYMENEX.XtraLayout.LayoutControlItem layoutItemTables;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItemSearch;
        private CYMENEX.XtraGrid.Views.Grid.GridView gridView1;
    }
}
