/*
 * Hosts a query builder with a pane of available sources, a grid listing the columns of the chosen
 * source, and one of three node editors (select, transformation, union) stacked in a table-layout
 * group. The designer builds the controls in the constructor, but `Initialize` must run before
 * use: it stores the view model and display-name provider, fills the sources pane, and shows the
 * editor matching the view model's query node. Radio-style check edits switch the query type
 * through the view model and then rebuild the editor area. Add, remove and select events from the
 * sources pane go to whichever editor is stored in `ActiveView`.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using CYMENEX.XtraLayout;
using CYMENEX.XtraLayout.Utils;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraGrid;
using CYMENEX.XtraGrid.Columns;
using CYMENEX.XtraGrid.Views.Base;
using CYMENEX.XtraGrid.Views.Grid;
using CYMENEX;
using CYMENEX.Data;
using CYMENEX.Data.Browsing.Design;
using CYMENEX.Data.Controls.ExpressionEditor;
using CYMENEX.DataAccess.Native.DataFederation.QueryBuilder;
using CYMENEX.DataAccess.Native.DataFederation;
using CYMENEX.DataAccess.UI.Localization;
using CYMENEX.DataAccess.UI.Native.Sql.QueryBuilder;
using CYMENEX.DataAccess.UI.ExpressionEditor;
using CYMENEX.DataAccess.DataFederation;
using CYMENEX.DataAccess.Wizard.Services;

namespace CYMENEX.DataAccess.UI.Native.DataFederation {
	[ToolboxItem(false)]
	public class QueryBuilderView : XtraUserControl, IQueryBuilderUI {
		/// <summary>
		/// Adds one combo item per `TypeSpecifics` value, each paired with the image index from the
		/// shared provider, so the type column shows an icon per column type; it is internal and
		/// static so other views can reuse it.
		/// </summary>
		internal static void SetUpTypesRepositoryItemImageComboBox(CYMENEX.XtraEditors.Repository.RepositoryItemImageComboBox item) {
			item.SmallImages = ColumnImageProvider.Instance.CreateSvgImageCollection();
			var values = Enum.GetValues(typeof(TypeSpecifics)).Cast<TypeSpecifics>()
				.Select(x => new ImageComboBoxItem(x, ColumnImageProvider.Instance.GetColumnImageIndex(null, x)))
				.ToArray();
			item.Items.AddRange(values);
		}

		/// <summary>
		/// Holds the node editor currently shown; it is null until `Initialize` runs, and the
		/// add/remove handlers dereference it.
		/// </summary>
		IQueryNodeView ActiveView { get; set; }
		/// <summary>
		/// Both interface members expose fields set by `Initialize` or by the designer, so the
		/// provider is null before `Initialize`.
		/// </summary>
		IDisplayNameProvider IQueryBuilderUI.DisplayNameProvider { get { return displayNameProvider; } }
		IStyleController IQueryBuilderUI.StyleController { get { return layoutControl1; } }

		string IQueryBuilderUI.GetTableDisplayName(string tableName) {
			return GetTableDisplayName(tableName);
		}

		string IQueryBuilderUI.GetColumnDisplayName(string tableName, string columnName) {
			return GetColumnDisplayName(tableName, columnName);
		}

		IQueryBuilderUIViewModel viewModel;
		IDisplayNameProvider displayNameProvider;
		IExceptionHandler loaderExceptionHandler;
		System.ComponentModel.IContainer components;
		/// <summary>
		/// `InitializeComponent` must run first because `Localize` and the combo setup write to the
		/// controls it creates.
		/// </summary>
		public QueryBuilderView() {
			InitializeComponent();
			Localize();
			SetUpTypesRepositoryItemImageComboBox(repositoryItemImageComboBoxNodeType);
		}
		void Localize() {
			this.queryTypeLabel.Text = DataAccessUILocalizer.GetString(DataAccessUIStringId.QueryTypeCaption);
			this.selectCheckEdit.Text = DataAccessUILocalizer.GetString(DataAccessUIStringId.QueryBuilder_SelectQueryTypeCaption);
			this.unionCheckEdit.Text = DataAccessUILocalizer.GetString(DataAccessUIStringId.QueryBuilder_UnionQueryTypeCaption);
			this.unionAllCheckEdit.Text = DataAccessUILocalizer.GetString(DataAccessUIStringId.QueryBuilder_UnionAllQueryTypeCaption);
			this.transformationCheckEdit.Text = DataAccessUILocalizer.GetString(DataAccessUIStringId.QueryBuilder_TransformationQueryTypeCaption);
		}
		/// <summary>
		/// Layout is suspended while the editor area is rebuilt; the selectors are set afterwards,
		/// with their handlers detached, so the initial check does not call `SwitchQueryType`.
		/// </summary>
		public void Initialize(IQueryBuilderUIViewModel viewModel, IDisplayNameProvider displayNameProvider, IExceptionHandler loaderExceptionHandler) {
			this.SuspendLayout();
			this.viewModel = viewModel;
			this.displayNameProvider = displayNameProvider;
			this.loaderExceptionHandler = loaderExceptionHandler;
			availableViewPart.Initialize(viewModel.Available, GetTableDisplayName);
			ConfigureQueryView();
			this.ResumeLayout();
			ConfigureQueryTypeSelectors();
		}
		/// <summary>
		/// Detaching before setting `Checked` keeps this programmatic check from firing
		/// `OnQueryTypeChanged`, and the matching `-=` also stops handlers piling up if this runs
		/// twice. Any node that is neither select nor transformation is cast to `UnionNode`, and
		/// its `Type` picks Union or Union All.
		/// </summary>
		void ConfigureQueryTypeSelectors() {
			selectCheckEdit.CheckedChanged -= OnQueryTypeChanged;
			unionCheckEdit.CheckedChanged -= OnQueryTypeChanged;
			unionAllCheckEdit.CheckedChanged -= OnQueryTypeChanged;
			transformationCheckEdit.CheckedChanged -= OnQueryTypeChanged;
			if(viewModel.QueryNodeViewModel is SelectNodeViewModel) {
				selectCheckEdit.Checked = true;
			} else if(viewModel.QueryNodeViewModel is TransformationNodeViewModel) {
				transformationCheckEdit.Checked = true;
			} else if(((UnionNode)viewModel.QueryNodeViewModel.Query).Type == UnionType.Union) {
				unionCheckEdit.Checked = true;
			} else {
				unionAllCheckEdit.Checked = true;
			}
			selectCheckEdit.CheckedChanged += OnQueryTypeChanged;
			unionCheckEdit.CheckedChanged += OnQueryTypeChanged;
			unionAllCheckEdit.CheckedChanged += OnQueryTypeChanged;
			transformationCheckEdit.CheckedChanged += OnQueryTypeChanged;
			// `OnQueryTypeChanged` casts these tags to `QueryNodeType`, so each selector must
			// carry one.
			selectCheckEdit.Tag = QueryNodeType.Select;
			unionCheckEdit.Tag = QueryNodeType.Union;
			unionAllCheckEdit.Tag = QueryNodeType.UnionAll;
			transformationCheckEdit.Tag = QueryNodeType.Transformation;
		}
		/// <summary>
		/// Returns true only for OK; Cancel or closing the box gives false.
		/// </summary>
		public bool Ask(string question, string caption, MessageBoxIcon icon) {
			return XtraMessageBox.Show(this.LookAndFeel, this, question, caption, MessageBoxButtons.OKCancel, icon) == System.Windows.Forms.DialogResult.OK;
		}
		public void ShowError(string message) {
			XtraMessageBox.Show(this.LookAndFeel, this, message, DataAccessUILocalizer.GetString(DataAccessUIStringId.More_Title_Information), MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}
		/// <summary>
		/// Row 0 holds the select editor, row 1 the transformation editor and row 2 the union
		/// editor, matching the `RowIndex` of their layout items. Only the transformation case
		/// hides the columns group and its splitter. Any view model that is neither select nor
		/// transformation falls through to the union cast.
		/// </summary>
		void ConfigureQueryView() {
			SelectNodeViewModel selectModel = viewModel.QueryNodeViewModel as SelectNodeViewModel;
			if(selectModel != null) {
				SetRowVisibility(0);
				layoutControlGroupColumns.Visibility = LayoutVisibility.Always;
				splitterItemAvailableAndColumns.Visibility = LayoutVisibility.Always;
				selectNodeView.Initialize(selectModel, this);
				ActiveView = selectNodeView;
				return;
			}
			if(viewModel.QueryNodeViewModel is TransformationNodeViewModel trViewmodel) {
				SetRowVisibility(1);
				layoutControlGroupColumns.Visibility = LayoutVisibility.Never;
				splitterItemAvailableAndColumns.Visibility = LayoutVisibility.Never;
				transformationNodeView.Initialize(trViewmodel, this);
				ActiveView = transformationNodeView;
				return;
			}
			SetRowVisibility(2);
			layoutControlGroupColumns.Visibility = LayoutVisibility.Always;
			splitterItemAvailableAndColumns.Visibility = LayoutVisibility.Always;
			unionNodeView.Initialize((UnionNodeViewModel)viewModel.QueryNodeViewModel, this);
			ActiveView = unionNodeView;
		}
		/// <summary>
		/// Each of the three rows is 100 percent high, so the single visible row fills the group;
		/// for example, index 1 shows row 1 and hides rows 0 and 2. An index outside 0–2 hides
		/// every row.
		/// </summary>
		void SetRowVisibility(int index) {
			for(var i = 0; i < 3; i++)
				queryNodeViewGroup.OptionsTableLayoutGroup.RowDefinitions[i].Visible = i == index;
		}
		/// <summary>
		/// Falls back to the raw table name when there is no provider, when the provider returns
		/// null or empty, or when it throws.
		/// </summary>
		string GetTableDisplayName(string table) {
			if(displayNameProvider == null)
				return table;
			try {
				string name = displayNameProvider.GetFieldDisplayName(table);
				return string.IsNullOrEmpty(name) ? table : name;
			} catch {
				return table;
			}
		}
		/// <summary>
		/// Same fallback as for tables, returning the raw column name.
		/// </summary>
		string GetColumnDisplayName(string table, string column) {
			if(displayNameProvider == null)
				return column;
			try {
				string name = displayNameProvider.GetFieldDisplayName(table, column);
				return string.IsNullOrEmpty(name) ? column : name;
			} catch(Exception) {
				return column;
			}
		}
		/// <summary>
		/// The caption uses `DataMember` when set, else `Name`. If no available entry matches the
		/// source, the grid gets null and shows nothing; `SingleOrDefault` throws if two entries
		/// match. Setting `DataSource` replaces the designer's binding source, and the refresh,
		/// invalidate and update calls repaint the grid at once.
		/// </summary>
		void ShowColumnsInfo(Source source) {
			string name = string.IsNullOrEmpty(source.DataMember) ? source.Name : source.DataMember;
			layoutControlGroupColumns.Text = GetColumnsListCaption(name);
			var availableColumns = viewModel.Available.SingleOrDefault(x => Source.EqualityComparer.Equals(x.Source, source))?.Columns;
			gridControlColumns.DataSource = availableColumns;
			gridControlColumns.RefreshDataSource();
			gridControlColumns.Invalidate();
			gridControlColumns.Update();
		}
		string GetColumnsListCaption(string name) => string.Format(DataAccessUILocalizer.GetString(DataAccessUIStringId.SelectNodeViewModel_AvailableColumnsHeaderFormat), GetTableDisplayName(name));
		void OnTableSelected(object sender, SourceEventArgs e) {
			ShowColumnsInfo(e.Source);
		}
		/// <summary>
		/// Requests the active editor cannot take are dropped without any message.
		/// </summary>
		void OnAddTable(object sender, SourceEventArgs e) {
			if(ActiveView.CanAddTable)
				ActiveView.AddTable(e.Source, e.TableName);
		}
		/// <summary>
		/// Same guard as adding: removal is ignored when the active editor does not allow it.
		/// </summary>
		void OnRemoveTable(object sender, SourceEventArgs e) {
			if(ActiveView.CanRemoveTable)
				ActiveView.RemoveTable(e.Source, e.TableName);
		}
		/// <summary>
		/// In a radio group both the old and the new edit raise `CheckedChanged`; only the newly
		/// checked one gets past this guard, so the type switches once per click.
		/// </summary>
		void OnQueryTypeChanged(object sender, EventArgs e) {
			var check = sender as CheckEdit;
			if(check == null || !check.Checked)
				return;
			QueryNodeType type = (QueryNodeType)check.Tag;
			viewModel.SwitchQueryType(type);
			ConfigureQueryView();
		}
		/// <summary>
		/// `args` changes only when the editor reports success; otherwise the expression string and
		/// `Ok` keep their incoming values.
		/// </summary>
		public void EditExpression(ExpressionEditorEventArgs args) {
			ExpressionEditorModel model;
			if(viewModel.LaunchExpressionEditor(CreateExpressionEditorView, args.ExpressionString, out model)) {
				args.ExpressionString = model.ExpressionString;
				args.Ok = true;
			}
		}
		/// <summary>
		/// Passed as a factory to `LaunchExpressionEditor`; being virtual, a subclass can supply
		/// another editor view.
		/// </summary>
		protected virtual IExpressionEditorView CreateExpressionEditorView() {
			return new ExpressionEditorView(this.LookAndFeel);
		}
		/// <summary>
		/// Unsubscribes the handlers attached in `InitializeComponent` and
		/// `ConfigureQueryTypeSelectors` before the base disposal runs.
		/// </summary>
		protected override void Dispose(bool disposing) {
			availableViewPart.RemoveTable -= OnRemoveTable;
			availableViewPart.AddTable -= OnAddTable;
			availableViewPart.TableSelected -= OnTableSelected;
			selectCheckEdit.CheckedChanged -= OnQueryTypeChanged;
			unionCheckEdit.CheckedChanged -= OnQueryTypeChanged;
			unionAllCheckEdit.CheckedChanged -= OnQueryTypeChanged;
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
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			CYMENEX.XtraLayout.ColumnDefinition columnDefinition1 = new CYMENEX.XtraLayout.ColumnDefinition();
			CYMENEX.XtraLayout.RowDefinition rowDefinition1 = new CYMENEX.XtraLayout.RowDefinition();
			CYMENEX.XtraLayout.RowDefinition rowDefinition2 = new CYMENEX.XtraLayout.RowDefinition();
			CYMENEX.XtraLayout.RowDefinition rowDefinition3 = new CYMENEX.XtraLayout.RowDefinition();
			CYMENEX.XtraLayout.ColumnDefinition columnDefinition3 = new CYMENEX.XtraLayout.ColumnDefinition();
			CYMENEX.XtraLayout.ColumnDefinition columnDefinition4 = new CYMENEX.XtraLayout.ColumnDefinition();
			CYMENEX.XtraLayout.ColumnDefinition columnDefinition5 = new CYMENEX.XtraLayout.ColumnDefinition();
			CYMENEX.XtraLayout.ColumnDefinition columnDefinition7 = new CYMENEX.XtraLayout.ColumnDefinition();
			CYMENEX.XtraLayout.ColumnDefinition columnDefinition8 = new CYMENEX.XtraLayout.ColumnDefinition();
			CYMENEX.XtraLayout.ColumnDefinition columnDefinition9 = new CYMENEX.XtraLayout.ColumnDefinition();
			CYMENEX.XtraLayout.ColumnDefinition columnDefinition10 = new CYMENEX.XtraLayout.ColumnDefinition();
			CYMENEX.XtraLayout.ColumnDefinition columnDefinition11 = new CYMENEX.XtraLayout.ColumnDefinition();
			CYMENEX.XtraLayout.RowDefinition rowDefinition4 = new CYMENEX.XtraLayout.RowDefinition();
			this.layoutControl1 = new CYMENEX.XtraLayout.LayoutControl();
			this.selectNodeView = new CYMENEX.DataAccess.UI.Native.DataFederation.SelectNodeView();
			this.availableViewPart = new CYMENEX.DataAccess.UI.Native.DataFederation.AvailableViewPart();
			this.gridControlColumns = new CYMENEX.XtraGrid.GridControl();
			this.childrenBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.gridViewColumns = new CYMENEX.XtraGrid.Views.Grid.GridView();
			this.colName = new CYMENEX.XtraGrid.Columns.GridColumn();
			this.colType = new CYMENEX.XtraGrid.Columns.GridColumn();
			this.repositoryItemImageComboBoxNodeType = new CYMENEX.XtraEditors.Repository.RepositoryItemImageComboBox();
			this.unionNodeView = new CYMENEX.DataAccess.UI.Native.DataFederation.UnionNodeView();
			this.selectCheckEdit = new CYMENEX.XtraEditors.CheckEdit();
			this.unionCheckEdit = new CYMENEX.XtraEditors.CheckEdit();
			this.queryTypeLabel = new CYMENEX.XtraEditors.LabelControl();
			this.unionAllCheckEdit = new CYMENEX.XtraEditors.CheckEdit();
			this.transformationNodeView = new CYMENEX.DataAccess.UI.Native.DataFederation.TransformationNodeView();
			this.transformationCheckEdit = new CYMENEX.XtraEditors.CheckEdit();
			this.layoutControlGroup1 = new CYMENEX.XtraLayout.LayoutControlGroup();
			this.layoutItemTablesPane = new CYMENEX.XtraLayout.LayoutControlItem();
			this.splitterItemAvailableAndSelection = new CYMENEX.XtraLayout.SplitterItem();
			this.layoutControlGroupColumns = new CYMENEX.XtraLayout.LayoutControlGroup();
			this.layoutItemGridColumns = new CYMENEX.XtraLayout.LayoutControlItem();
			this.splitterItemAvailableAndColumns = new CYMENEX.XtraLayout.SplitterItem();
			this.queryNodeViewGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
			this.selectNodeViewItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.transformationNodeViewItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.unionNodeViewItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlGroup2 = new CYMENEX.XtraLayout.LayoutControlGroup();
			this.layoutControlItem2 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem3 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem1 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem4 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem5 = new CYMENEX.XtraLayout.LayoutControlItem();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
			this.layoutControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControlColumns)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.childrenBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewColumns)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxNodeType)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.selectCheckEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.unionCheckEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.unionAllCheckEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.transformationCheckEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemTablesPane)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.splitterItemAvailableAndSelection)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupColumns)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemGridColumns)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.splitterItemAvailableAndColumns)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.queryNodeViewGroup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.selectNodeViewItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.transformationNodeViewItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.unionNodeViewItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
			this.SuspendLayout();
			// 
			// layoutControl1
			// 
			this.layoutControl1.Controls.Add(this.selectNodeView);
			this.layoutControl1.Controls.Add(this.availableViewPart);
			this.layoutControl1.Controls.Add(this.gridControlColumns);
			this.layoutControl1.Controls.Add(this.unionNodeView);
			this.layoutControl1.Controls.Add(this.selectCheckEdit);
			this.layoutControl1.Controls.Add(this.unionCheckEdit);
			this.layoutControl1.Controls.Add(this.queryTypeLabel);
			this.layoutControl1.Controls.Add(this.unionAllCheckEdit);
			this.layoutControl1.Controls.Add(this.transformationNodeView);
			this.layoutControl1.Controls.Add(this.transformationCheckEdit);
			this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.layoutControl1.Location = new System.Drawing.Point(0, 0);
			this.layoutControl1.Name = "layoutControl1";
			this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(762, 314, 799, 563);
			this.layoutControl1.Root = this.layoutControlGroup1;
			this.layoutControl1.Size = new System.Drawing.Size(760, 380);
			this.layoutControl1.TabIndex = 0;
			// 
			// selectNodeView
			// 
			this.selectNodeView.Location = new System.Drawing.Point(213, 24);
			this.selectNodeView.Name = "selectNodeView";
			this.selectNodeView.Size = new System.Drawing.Size(547, 118);
			this.selectNodeView.TabIndex = 4;
			// 
			// availableViewPart
			// 
			this.availableViewPart.Location = new System.Drawing.Point(0, 24);
			this.availableViewPart.Name = "availableViewPart";
			this.availableViewPart.Size = new System.Drawing.Size(203, 223);
			this.availableViewPart.TabIndex = 4;
			this.availableViewPart.RemoveTable += OnRemoveTable;
			this.availableViewPart.AddTable += OnAddTable;
			this.availableViewPart.TableSelected += OnTableSelected;
			// 
			// gridControlColumns
			// 
			this.gridControlColumns.DataSource = this.childrenBindingSource;
			this.gridControlColumns.Location = new System.Drawing.Point(1, 279);
			this.gridControlColumns.MainView = this.gridViewColumns;
			this.gridControlColumns.Name = "gridControlColumns";
			this.gridControlColumns.RepositoryItems.AddRange(new CYMENEX.XtraEditors.Repository.RepositoryItem[] {
			this.repositoryItemImageComboBoxNodeType});
			this.gridControlColumns.Size = new System.Drawing.Size(201, 98);
			this.gridControlColumns.TabIndex = 16;
			this.gridControlColumns.ViewCollection.AddRange(new CYMENEX.XtraGrid.Views.Base.BaseView[] {
			this.gridViewColumns});
			// 
			// gridViewColumns
			// 
			this.gridViewColumns.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.gridViewColumns.Columns.AddRange(new CYMENEX.XtraGrid.Columns.GridColumn[] {
			this.colName,
			this.colType});
			this.gridViewColumns.GridControl = this.gridControlColumns;
			this.gridViewColumns.Name = "gridViewColumns";
			this.gridViewColumns.OptionsBehavior.AllowAddRows = CYMENEX.Utils.DefaultBoolean.False;
			this.gridViewColumns.OptionsBehavior.AllowDeleteRows = CYMENEX.Utils.DefaultBoolean.False;
			this.gridViewColumns.OptionsBehavior.AllowFixedGroups = CYMENEX.Utils.DefaultBoolean.False;
			this.gridViewColumns.OptionsBehavior.Editable = false;
			this.gridViewColumns.OptionsBehavior.ReadOnly = true;
			this.gridViewColumns.OptionsCustomization.AllowColumnMoving = false;
			this.gridViewColumns.OptionsCustomization.AllowColumnResizing = false;
			this.gridViewColumns.OptionsCustomization.AllowFilter = false;
			this.gridViewColumns.OptionsCustomization.AllowGroup = false;
			this.gridViewColumns.OptionsCustomization.AllowQuickHideColumns = false;
			this.gridViewColumns.OptionsCustomization.AllowSort = false;
			this.gridViewColumns.OptionsDetail.AllowZoomDetail = false;
			this.gridViewColumns.OptionsDetail.ShowDetailTabs = false;
			this.gridViewColumns.OptionsDetail.SmartDetailExpand = false;
			this.gridViewColumns.OptionsFilter.AllowColumnMRUFilterList = false;
			this.gridViewColumns.OptionsFilter.AllowFilterEditor = false;
			this.gridViewColumns.OptionsFind.AllowFindPanel = false;
			this.gridViewColumns.OptionsHint.ShowColumnHeaderHints = false;
			this.gridViewColumns.OptionsHint.ShowFooterHints = false;
			this.gridViewColumns.OptionsLayout.StoreDataSettings = false;
			this.gridViewColumns.OptionsLayout.StoreVisualOptions = false;
			this.gridViewColumns.OptionsMenu.EnableColumnMenu = false;
			this.gridViewColumns.OptionsMenu.EnableFooterMenu = false;
			this.gridViewColumns.OptionsMenu.EnableGroupPanelMenu = false;
			this.gridViewColumns.OptionsMenu.ShowAddNewSummaryItem = CYMENEX.Utils.DefaultBoolean.False;
			this.gridViewColumns.OptionsMenu.ShowAutoFilterRowItem = false;
			this.gridViewColumns.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
			this.gridViewColumns.OptionsMenu.ShowGroupSortSummaryItems = false;
			this.gridViewColumns.OptionsMenu.ShowSplitItem = false;
			this.gridViewColumns.OptionsNavigation.UseTabKey = false;
			this.gridViewColumns.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.gridViewColumns.OptionsSelection.EnableAppearanceFocusedRow = false;
			this.gridViewColumns.OptionsSelection.ShowCheckBoxSelectorInColumnHeader = CYMENEX.Utils.DefaultBoolean.False;
			this.gridViewColumns.OptionsSelection.ShowCheckBoxSelectorInGroupRow = CYMENEX.Utils.DefaultBoolean.False;
			this.gridViewColumns.OptionsView.GroupFooterShowMode = CYMENEX.XtraGrid.Views.Grid.GroupFooterShowMode.Hidden;
			this.gridViewColumns.OptionsView.ShowColumnHeaders = false;
			this.gridViewColumns.OptionsView.ShowDetailButtons = false;
			this.gridViewColumns.OptionsView.ShowFilterPanelMode = CYMENEX.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
			this.gridViewColumns.OptionsView.ShowGroupExpandCollapseButtons = false;
			this.gridViewColumns.OptionsView.ShowGroupPanel = false;
			this.gridViewColumns.OptionsView.ShowHorizontalLines = CYMENEX.Utils.DefaultBoolean.False;
			this.gridViewColumns.OptionsView.ShowIndicator = false;
			this.gridViewColumns.OptionsView.ShowVerticalLines = CYMENEX.Utils.DefaultBoolean.False;
			this.gridViewColumns.ScrollStyle = CYMENEX.XtraGrid.Views.Grid.ScrollStyleFlags.LiveVertScroll;
			// 
			// colName
			// 
			this.colName.AppearanceCell.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.colName.AppearanceCell.Options.UseFont = true;
			this.colName.FieldName = "DisplayName";
			this.colName.Name = "colName";
			this.colName.OptionsColumn.ReadOnly = true;
			this.colName.Visible = true;
			this.colName.VisibleIndex = 1;
			// 
			// colType
			// 
			this.colType.ColumnEdit = this.repositoryItemImageComboBoxNodeType;
			this.colType.FieldName = "TypeSpecifics";
			this.colType.MaxWidth = 20;
			this.colType.Name = "colType";
			this.colType.OptionsColumn.ReadOnly = true;
			this.colType.Visible = true;
			this.colType.VisibleIndex = 0;
			this.colType.Width = 20;
			// 
			// repositoryItemImageComboBoxNodeType
			// 
			this.repositoryItemImageComboBoxNodeType.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
			new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.repositoryItemImageComboBoxNodeType.Name = "repositoryItemImageComboBoxNodeType";
			this.repositoryItemImageComboBoxNodeType.ReadOnly = true;
			// 
			// unionNodeView
			// 
			this.unionNodeView.Location = new System.Drawing.Point(213, 261);
			this.unionNodeView.Name = "unionNodeView";
			this.unionNodeView.Size = new System.Drawing.Size(547, 119);
			this.unionNodeView.TabIndex = 17;
			// 
			// selectCheckEdit
			// 
			this.selectCheckEdit.AutoSizeInLayoutControl = true;
			this.selectCheckEdit.Location = new System.Drawing.Point(67, 0);
			this.selectCheckEdit.Margin = new System.Windows.Forms.Padding(0);
			this.selectCheckEdit.Name = "selectCheckEdit";
			this.selectCheckEdit.Properties.AllowFocused = false;
			this.selectCheckEdit.Properties.Caption = "Join";
			this.selectCheckEdit.Properties.CheckBoxOptions.Style = CYMENEX.XtraEditors.Controls.CheckBoxStyle.SvgCheckBox1;
			this.selectCheckEdit.Properties.RadioGroupIndex = 1;
			this.selectCheckEdit.Size = new System.Drawing.Size(42, 20);
			this.selectCheckEdit.StyleController = this.layoutControl1;
			this.selectCheckEdit.TabIndex = 19;
			this.selectCheckEdit.TabStop = false;
			// 
			// unionCheckEdit
			// 
			this.unionCheckEdit.AutoSizeInLayoutControl = true;
			this.unionCheckEdit.Location = new System.Drawing.Point(119, 0);
			this.unionCheckEdit.Margin = new System.Windows.Forms.Padding(0);
			this.unionCheckEdit.Name = "unionCheckEdit";
			this.unionCheckEdit.Properties.AllowFocused = false;
			this.unionCheckEdit.Properties.Caption = "Union";
			this.unionCheckEdit.Properties.CheckBoxOptions.Style = CYMENEX.XtraEditors.Controls.CheckBoxStyle.SvgCheckBox1;
			this.unionCheckEdit.Properties.FullFocusRect = true;
			this.unionCheckEdit.Properties.RadioGroupIndex = 1;
			this.unionCheckEdit.Size = new System.Drawing.Size(50, 20);
			this.unionCheckEdit.StyleController = this.layoutControl1;
			this.unionCheckEdit.TabIndex = 20;
			this.unionCheckEdit.TabStop = false;
			// 
			// queryTypeLabel
			// 
			this.queryTypeLabel.Location = new System.Drawing.Point(0, 0);
			this.queryTypeLabel.Margin = new System.Windows.Forms.Padding(0);
			this.queryTypeLabel.Name = "queryTypeLabel";
			this.queryTypeLabel.Padding = new System.Windows.Forms.Padding(3);
			this.queryTypeLabel.Size = new System.Drawing.Size(67, 19);
			this.queryTypeLabel.StyleController = this.layoutControl1;
			this.queryTypeLabel.TabIndex = 21;
			this.queryTypeLabel.Text = "Query Type:";
			// 
			// unionAllCheckEdit
			// 
			this.unionAllCheckEdit.AutoSizeInLayoutControl = true;
			this.unionAllCheckEdit.Location = new System.Drawing.Point(179, 0);
			this.unionAllCheckEdit.Name = "unionAllCheckEdit";
			this.unionAllCheckEdit.Properties.Caption = "Union All";
			this.unionAllCheckEdit.Properties.CheckBoxOptions.Style = CYMENEX.XtraEditors.Controls.CheckBoxStyle.SvgCheckBox1;
			this.unionAllCheckEdit.Properties.RadioGroupIndex = 1;
			this.unionAllCheckEdit.Size = new System.Drawing.Size(64, 20);
			this.unionAllCheckEdit.StyleController = this.layoutControl1;
			this.unionAllCheckEdit.TabIndex = 22;
			this.unionAllCheckEdit.TabStop = false;
			// 
			// transformationNodeView
			// 
			this.transformationNodeView.Location = new System.Drawing.Point(213, 142);
			this.transformationNodeView.Name = "transformationNodeView";
			this.transformationNodeView.Size = new System.Drawing.Size(547, 119);
			this.transformationNodeView.TabIndex = 24;
			// 
			// transformationCheckEdit
			// 
			this.transformationCheckEdit.Location = new System.Drawing.Point(253, 0);
			this.transformationCheckEdit.Name = "transformationCheckEdit";
			this.transformationCheckEdit.Properties.Caption = "Transformation";
			this.transformationCheckEdit.Properties.CheckBoxOptions.Style = CYMENEX.XtraEditors.Controls.CheckBoxStyle.SvgCheckBox1;
			this.transformationCheckEdit.Properties.RadioGroupIndex = 1;
			this.transformationCheckEdit.Size = new System.Drawing.Size(507, 20);
			this.transformationCheckEdit.StyleController = this.layoutControl1;
			this.transformationCheckEdit.TabIndex = 25;
			this.transformationCheckEdit.TabStop = false;
			// 
			// layoutControlGroup1
			// 
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
			this.layoutItemTablesPane,
			this.splitterItemAvailableAndSelection,
			this.layoutControlGroupColumns,
			this.splitterItemAvailableAndColumns,
			this.queryNodeViewGroup,
			this.layoutControlGroup2});
			this.layoutControlGroup1.Name = "Root";
			this.layoutControlGroup1.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlGroup1.Size = new System.Drawing.Size(760, 380);
			this.layoutControlGroup1.TextVisible = false;
			// 
			// layoutItemTablesPane
			// 
			this.layoutItemTablesPane.Control = this.availableViewPart;
			this.layoutItemTablesPane.Location = new System.Drawing.Point(0, 24);
			this.layoutItemTablesPane.Name = "layoutItemTablesPane";
			this.layoutItemTablesPane.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutItemTablesPane.Size = new System.Drawing.Size(203, 223);
			this.layoutItemTablesPane.TextSize = new System.Drawing.Size(0, 0);
			this.layoutItemTablesPane.TextVisible = false;
			// 
			// splitterItemAvailableAndSelection
			// 
			this.splitterItemAvailableAndSelection.AllowHotTrack = true;
			this.splitterItemAvailableAndSelection.Location = new System.Drawing.Point(203, 24);
			this.splitterItemAvailableAndSelection.Name = "splitterItemAvailableAndSelection";
			this.splitterItemAvailableAndSelection.Size = new System.Drawing.Size(10, 356);
			// 
			// layoutControlGroupColumns
			// 
			this.layoutControlGroupColumns.ExpandButtonMode = CYMENEX.Utils.Controls.ExpandButtonMode.Inverted;
			this.layoutControlGroupColumns.ExpandButtonVisible = true;
			this.layoutControlGroupColumns.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
			this.layoutItemGridColumns});
			this.layoutControlGroupColumns.Location = new System.Drawing.Point(0, 257);
			this.layoutControlGroupColumns.Name = "layoutControlGroupColumns";
			this.layoutControlGroupColumns.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlGroupColumns.Size = new System.Drawing.Size(203, 123);
			this.layoutControlGroupColumns.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 2);
			this.layoutControlGroupColumns.Text = "Columns of ...";
			// 
			// layoutItemGridColumns
			// 
			this.layoutItemGridColumns.Control = this.gridControlColumns;
			this.layoutItemGridColumns.Location = new System.Drawing.Point(0, 0);
			this.layoutItemGridColumns.Name = "layoutItemGridColumns";
			this.layoutItemGridColumns.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutItemGridColumns.Size = new System.Drawing.Size(201, 98);
			this.layoutItemGridColumns.TextSize = new System.Drawing.Size(0, 0);
			this.layoutItemGridColumns.TextVisible = false;
			// 
			// splitterItemAvailableAndColumns
			// 
			this.splitterItemAvailableAndColumns.AllowHotTrack = true;
			this.splitterItemAvailableAndColumns.Location = new System.Drawing.Point(0, 247);
			this.splitterItemAvailableAndColumns.Name = "splitterItemAvailableAndColumns";
			this.splitterItemAvailableAndColumns.Size = new System.Drawing.Size(203, 10);
			// 
			// queryNodeViewGroup
			// 
			this.queryNodeViewGroup.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
			this.queryNodeViewGroup.GroupBordersVisible = false;
			this.queryNodeViewGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
			this.selectNodeViewItem,
			this.transformationNodeViewItem,
			this.unionNodeViewItem});
			this.queryNodeViewGroup.LayoutMode = CYMENEX.XtraLayout.Utils.LayoutMode.Table;
			this.queryNodeViewGroup.Location = new System.Drawing.Point(213, 24);
			this.queryNodeViewGroup.Name = "queryNodeViewGroup";
			columnDefinition1.SizeType = System.Windows.Forms.SizeType.Percent;
			columnDefinition1.Width = 100D;
			this.queryNodeViewGroup.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new CYMENEX.XtraLayout.ColumnDefinition[] {
			columnDefinition1});
			rowDefinition1.Height = 100D;
			rowDefinition1.SizeType = System.Windows.Forms.SizeType.Percent;
			rowDefinition2.Height = 100D;
			rowDefinition2.SizeType = System.Windows.Forms.SizeType.Percent;
			rowDefinition2.Visible = false;
			rowDefinition3.Height = 100D;
			rowDefinition3.SizeType = System.Windows.Forms.SizeType.Percent;
			rowDefinition3.Visible = false;
			this.queryNodeViewGroup.OptionsTableLayoutGroup.RowDefinitions.AddRange(new CYMENEX.XtraLayout.RowDefinition[] {
			rowDefinition1,
			rowDefinition2,
			rowDefinition3});
			this.queryNodeViewGroup.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.queryNodeViewGroup.Size = new System.Drawing.Size(547, 356);
			this.queryNodeViewGroup.TextVisible = false;
			// 
			// selectNodeViewItem
			// 
			this.selectNodeViewItem.Control = this.selectNodeView;
			this.selectNodeViewItem.Location = new System.Drawing.Point(0, 0);
			this.selectNodeViewItem.Name = "selectionNodeViewItem";
			this.selectNodeViewItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.selectNodeViewItem.Size = new System.Drawing.Size(547, 118);
			this.selectNodeViewItem.TextSize = new System.Drawing.Size(0, 0);
			this.selectNodeViewItem.TextVisible = false;
			// 
			// transformationNodeViewItem
			// 
			this.transformationNodeViewItem.Control = this.transformationNodeView;
			this.transformationNodeViewItem.Location = new System.Drawing.Point(0, 118);
			this.transformationNodeViewItem.Name = "transformationNodeViewItem";
			this.transformationNodeViewItem.OptionsTableLayoutItem.RowIndex = 1;
			this.transformationNodeViewItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.transformationNodeViewItem.Size = new System.Drawing.Size(547, 119);
			this.transformationNodeViewItem.TextSize = new System.Drawing.Size(0, 0);
			this.transformationNodeViewItem.TextVisible = false;
			// 
			// unionNodeViewItem
			// 
			this.unionNodeViewItem.Control = this.unionNodeView;
			this.unionNodeViewItem.Location = new System.Drawing.Point(0, 237);
			this.unionNodeViewItem.Name = "unionNodeViewItem";
			this.unionNodeViewItem.OptionsTableLayoutItem.RowIndex = 2;
			this.unionNodeViewItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.unionNodeViewItem.Size = new System.Drawing.Size(547, 119);
			this.unionNodeViewItem.TextSize = new System.Drawing.Size(0, 0);
			this.unionNodeViewItem.TextVisible = false;
			// 
			// layoutControlGroup2
			// 
			this.layoutControlGroup2.CustomizationFormText = "queryTypeGroup";
			this.layoutControlGroup2.GroupBordersVisible = false;
			this.layoutControlGroup2.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
			this.layoutControlItem2,
			this.layoutControlItem3,
			this.layoutControlItem1,
			this.layoutControlItem4,
			this.layoutControlItem5});
			this.layoutControlGroup2.Location = new System.Drawing.Point(0, 0);
			this.layoutControlGroup2.Name = "layoutControlGroup2";
			this.layoutControlGroup2.LayoutMode = CYMENEX.XtraLayout.Utils.LayoutMode.Table;
			columnDefinition3.SizeType = System.Windows.Forms.SizeType.AutoSize;
			columnDefinition3.Width = 67D;
			columnDefinition4.SizeType = System.Windows.Forms.SizeType.AutoSize;
			columnDefinition4.Width = 42D;
			columnDefinition5.SizeType = System.Windows.Forms.SizeType.Absolute;
			columnDefinition5.Width = 10D;
			columnDefinition7.SizeType = System.Windows.Forms.SizeType.AutoSize;
			columnDefinition7.Width = 50D;
			columnDefinition8.SizeType = System.Windows.Forms.SizeType.Absolute;
			columnDefinition8.Width = 10D;
			columnDefinition9.SizeType = System.Windows.Forms.SizeType.AutoSize;
			columnDefinition9.Width = 64D;
			columnDefinition10.SizeType = System.Windows.Forms.SizeType.Absolute;
			columnDefinition10.Width = 10D;
			columnDefinition11.SizeType = System.Windows.Forms.SizeType.Percent;
			columnDefinition11.Width = 100D;
			this.layoutControlGroup2.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new CYMENEX.XtraLayout.ColumnDefinition[] {
			columnDefinition3,
			columnDefinition4,
			columnDefinition5,
			columnDefinition7,
			columnDefinition8,
			columnDefinition9,
			columnDefinition10,
			columnDefinition11});
			rowDefinition4.Height = 24D;
			rowDefinition4.SizeType = System.Windows.Forms.SizeType.AutoSize;
			this.layoutControlGroup2.OptionsTableLayoutGroup.RowDefinitions.AddRange(new CYMENEX.XtraLayout.RowDefinition[] {
			rowDefinition4});
			this.layoutControlGroup2.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlGroup2.Size = new System.Drawing.Size(760, 24);
			this.layoutControlGroup2.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
			// 
			// layoutControlItem2
			// 
			this.layoutControlItem2.Control = this.selectCheckEdit;
			this.layoutControlItem2.CustomizationFormText = "selectQuerycheckLayoutItem";
			this.layoutControlItem2.Location = new System.Drawing.Point(67, 0);
			this.layoutControlItem2.Name = "layoutControlItem2";
			this.layoutControlItem2.OptionsTableLayoutItem.ColumnIndex = 1;
			this.layoutControlItem2.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlItem2.Size = new System.Drawing.Size(42, 24);
			this.layoutControlItem2.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 4);
			this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem2.TextVisible = false;
			// 
			// layoutControlItem3
			// 
			this.layoutControlItem3.Control = this.unionCheckEdit;
			this.layoutControlItem3.CustomizationFormText = "unionQueryCheckLayoutItem";
			this.layoutControlItem3.Location = new System.Drawing.Point(119, 0);
			this.layoutControlItem3.Name = "layoutControlItem3";
			this.layoutControlItem3.OptionsTableLayoutItem.ColumnIndex = 3;
			this.layoutControlItem3.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlItem3.Size = new System.Drawing.Size(50, 24);
			this.layoutControlItem3.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 4);
			this.layoutControlItem3.Text = "unionQuerycheckLayoutItem";
			this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem3.TextVisible = false;
			// 
			// layoutControlItem1
			// 
			this.layoutControlItem1.Control = this.queryTypeLabel;
			this.layoutControlItem1.ControlAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			this.layoutControlItem1.CustomizationFormText = "queryTypeLabelLayoutItem";
			this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem1.Name = "layoutControlItem1";
			this.layoutControlItem1.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlItem1.Size = new System.Drawing.Size(67, 24);
			this.layoutControlItem1.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 4);
			this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem1.TextVisible = false;
			// 
			// layoutControlItem4
			// 
			this.layoutControlItem4.Control = this.unionAllCheckEdit;
			this.layoutControlItem4.CustomizationFormText = "unionAllQueryCheckLayoutItem";
			this.layoutControlItem4.Location = new System.Drawing.Point(179, 0);
			this.layoutControlItem4.Name = "layoutControlItem4";
			this.layoutControlItem4.OptionsTableLayoutItem.ColumnIndex = 5;
			this.layoutControlItem4.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlItem4.Size = new System.Drawing.Size(64, 24);
			this.layoutControlItem4.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 4);
			this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem4.TextVisible = false;
			// 
			// layoutControlItem5
			// 
			this.layoutControlItem5.Control = this.transformationCheckEdit;
			this.layoutControlItem5.Location = new System.Drawing.Point(253, 0);
			this.layoutControlItem5.Name = "layoutControlItem5";
			this.layoutControlItem5.OptionsTableLayoutItem.ColumnIndex = 7;
			this.layoutControlItem5.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlItem5.Size = new System.Drawing.Size(507, 24);
			this.layoutControlItem5.Text = "transformationQueryCheckLayoutItem";
			this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem5.TextVisible = false;
			// 
			// QueryBuilderView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.layoutControl1);
			this.Name = "QueryBuilderView";
			this.Size = new System.Drawing.Size(760, 380);
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
			this.layoutControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControlColumns)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.childrenBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewColumns)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxNodeType)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.selectCheckEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.unionCheckEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.unionAllCheckEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.transformationCheckEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemTablesPane)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.splitterItemAvailableAndSelection)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupColumns)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemGridColumns)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.splitterItemAvailableAndColumns)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.queryNodeViewGroup)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.selectNodeViewItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.transformationNodeViewItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.unionNodeViewItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
		LayoutControl layoutControl1;
		LayoutControlItem layoutItemGridColumns;
		LayoutControlGroup layoutControlGroupColumns;
		LayoutControlItem layoutItemTablesPane;
		SplitterItem splitterItemAvailableAndColumns;
		LayoutControlGroup layoutControlGroup1;
		GridView gridViewColumns;
		/// <summary>
		/// Bound to a source's column list by `ShowColumnsInfo`; its view is read-only and has no
		/// headers, so it shows only a type icon and a display name per row.
		/// </summary>
		GridControl gridControlColumns;
		GridColumn colName;
		GridColumn colType;
		BindingSource childrenBindingSource;
		AvailableViewPart availableViewPart;
		SplitterItem splitterItemAvailableAndSelection;
		SelectNodeView selectNodeView;
		LayoutControlItem selectNodeViewItem;
		CYMENEX.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBoxNodeType;
		/// <summary>
		/// A table-layout group with three full-height rows, one per node editor;
		/// `SetRowVisibility` shows exactly one of them.
		/// </summary>
		LayoutControlGroup queryNodeViewGroup;
		UnionNodeView unionNodeView;
		LayoutControlItem unionNodeViewItem;
		CheckEdit selectCheckEdit;
		CheckEdit unionCheckEdit;
		LayoutControlGroup layoutControlGroup2;
		LayoutControlItem layoutControlItem2;
		LayoutControlItem layoutControlItem3;
		CYMENEX.XtraEditors.LabelControl queryTypeLabel;
		LayoutControlItem layoutControlItem1;
		CheckEdit unionAllCheckEdit;
		LayoutControlItem layoutControlItem4;
		TransformationNodeView transformationNodeView;
		LayoutControlItem transformationNodeViewItem;
		/// <summary>
		/// Last of the four radio edits sharing `RadioGroupIndex` 1, so checking one unchecks the
		/// others.
		/// </summary>
		CheckEdit transformationCheckEdit;
		LayoutControlItem layoutControlItem5;
	}
}
