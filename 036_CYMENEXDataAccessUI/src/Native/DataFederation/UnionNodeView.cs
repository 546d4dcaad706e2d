/*
 * A Windows Forms control for editing a union node, with two stacked grids split by a draggable
 * splitter. The upper grid lists the view model's Tables and the lower grid lists its Columns,
 * whose Alias cell is the only editable one. Tables are added by dropping an AvailableTable
 * payload onto the upper grid and removed with the delete button in each row. Both paths end in
 * the view model's AddTable or RemoveTable. Initialize must run after construction before either
 * grid shows data.
 */
namespace CYMENEX.DataAccess.UI.Native.DataFederation {
	using System;
	using System.Collections.Generic;
	using CYMENEX.DataAccess.Native;
	using System.ComponentModel;
	using System.Drawing;
	using System.Data;
	using System.Windows.Forms;
	using CYMENEX.Utils.DragDrop;
	using CYMENEX.DataAccess.Native.DataFederation.QueryBuilder;
	using CYMENEX.XtraGrid.Views.Grid;

	[System.ComponentModel.ToolboxItem(false)]
	public class UnionNodeView: QueryNodeViewBase {
		/// <summary>
		/// The cast throws InvalidCastException if the base view model is not a UnionNodeViewModel.
		/// </summary>
		protected new UnionNodeViewModel ViewModel { get { return (UnionNodeViewModel)base.ViewModel; } }

		public UnionNodeView() : base() {
			InitializeComponent();
		}
		/// <summary>
		/// InitializeCore runs first so that ViewModel resolves before the grids are bound. Binding
		/// inside SuspendLayout/ResumeLayout lets the layout recalculate once.
		/// </summary>
		public void Initialize(UnionNodeViewModel viewModel, IQueryBuilderUI queryBuilderUI) {
			InitializeCore(viewModel, queryBuilderUI);
			SuspendLayout();
			sourcesGridControl.DataSource = ViewModel.Tables;
			columnsGridControl.DataSource = ViewModel.Columns;
			ResumeLayout();
		}
		protected override void AddTable(CYMENEX.DataAccess.DataFederation.Source source, string tableName) {
			ViewModel.AddTable(source, tableName);
		}
		protected override void RemoveTable(CYMENEX.DataAccess.DataFederation.Source source, string tableName) {
			ViewModel.RemoveTable(source, tableName);
		}

		void OnRemoveTable(object sender, EventArgs e) {
			// GetFocusedRow can yield null or another row type, for example when no row is
			// focused; the pattern match then makes this a no-op.
			if(!(sourcesGridView.GetFocusedRow() is UnionNodeElementData data)) return;
			RemoveTable(data.Source, data.Name);
		}
		void OnDragOver(object sender, DragEventArgs e) {
			// Only AvailableTable payloads are accepted, and they are shown as a copy; anything
			// else is refused.
			e.Effect = e.Data.GetDataPresent(typeof(AvailableTable)) ? DragDropEffects.Copy : DragDropEffects.None;
		}
		void OnDrop(object sender, DragEventArgs e) {
			// Ignores any drop whose payload holds no AvailableTable.
			if(!e.Data.GetDataPresent(typeof(AvailableTable))) {
				return;
			}
			var dragData = (AvailableTable)e.Data.GetData(typeof(AvailableTable));
			AddTable(dragData.Source, dragData.TableName);
		}
		void OnGiveFeedback(object sender, GiveFeedbackEventArgs e) {
			// When the effect includes Move, the remove cursor replaces the system cursors;
			// otherwise the defaults are restored.
			if((e.Effect & DragDropEffects.Move) == DragDropEffects.Move) {
				e.UseDefaultCursors = false;
				Cursor.Current = DragManager.DragRemoveCursor;
			}
			else {
				e.UseDefaultCursors = true;
			}			
		}

		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code		
		private System.ComponentModel.IContainer components = null;
		private CYMENEX.XtraGrid.GridControl sourcesGridControl;
		private CYMENEX.XtraGrid.Views.Grid.GridView sourcesGridView;
		private CYMENEX.XtraGrid.GridControl columnsGridControl;
		private CYMENEX.XtraGrid.Views.Grid.GridView columnsGridView;
		private CYMENEX.XtraGrid.Columns.GridColumn gridCol_Column;
		private CYMENEX.XtraGrid.Columns.GridColumn gridCol_Alias;
		/// <summary>
		/// This button editor fills the remove column, and its Click raises OnRemoveTable.
		/// </summary>
		private CYMENEX.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemRemove;
		private CYMENEX.XtraGrid.Columns.GridColumn gridCol_remove;
		private CYMENEX.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemRemoveColumn;
		private CYMENEX.XtraGrid.Columns.GridColumn gridCol_Source;
		protected CYMENEX.XtraLayout.LayoutControl layoutControl1;
		private CYMENEX.XtraLayout.LayoutControlGroup layoutControlGroup1;
		protected CYMENEX.XtraLayout.LayoutControlItem layoutControlItem2;
		private CYMENEX.XtraLayout.SplitterItem splitterItem1;
		protected CYMENEX.XtraLayout.LayoutControlItem layoutControlItem1;
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			CYMENEX.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new CYMENEX.XtraEditors.Controls.EditorButtonImageOptions();
			CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new CYMENEX.Utils.SerializableAppearanceObject();
			CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new CYMENEX.Utils.SerializableAppearanceObject();
			CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new CYMENEX.Utils.SerializableAppearanceObject();
			CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new CYMENEX.Utils.SerializableAppearanceObject();
			CYMENEX.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions2 = new CYMENEX.XtraEditors.Controls.EditorButtonImageOptions();
			CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new CYMENEX.Utils.SerializableAppearanceObject();
			CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new CYMENEX.Utils.SerializableAppearanceObject();
			CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject7 = new CYMENEX.Utils.SerializableAppearanceObject();
			CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject8 = new CYMENEX.Utils.SerializableAppearanceObject();
			this.sourcesGridControl = new CYMENEX.XtraGrid.GridControl();
			this.sourcesGridView = new CYMENEX.XtraGrid.Views.Grid.GridView();
			this.gridCol_Source = new CYMENEX.XtraGrid.Columns.GridColumn();
			this.gridCol_remove = new CYMENEX.XtraGrid.Columns.GridColumn();
			this.repositoryItemRemove = new CYMENEX.XtraEditors.Repository.RepositoryItemButtonEdit();
			this.columnsGridControl = new CYMENEX.XtraGrid.GridControl();
			this.columnsGridView = new CYMENEX.XtraGrid.Views.Grid.GridView();
			this.gridCol_Column = new CYMENEX.XtraGrid.Columns.GridColumn();
			this.gridCol_Alias = new CYMENEX.XtraGrid.Columns.GridColumn();
			this.repositoryItemRemoveColumn = new CYMENEX.XtraEditors.Repository.RepositoryItemButtonEdit();
			this.layoutControl1 = new CYMENEX.XtraLayout.LayoutControl();
			this.layoutControlGroup1 = new CYMENEX.XtraLayout.LayoutControlGroup();
			this.layoutControlItem2 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem1 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.splitterItem1 = new CYMENEX.XtraLayout.SplitterItem();
			((System.ComponentModel.ISupportInitialize)(this.sourcesGridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sourcesGridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemRemove)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.columnsGridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.columnsGridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemRemoveColumn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
			this.layoutControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
			this.SuspendLayout();
			// 
			// sourcesGridControl
			// 
			this.sourcesGridControl.AllowDrop = true;
			this.sourcesGridControl.Location = new System.Drawing.Point(0, 0);
			this.sourcesGridControl.MainView = this.sourcesGridView;
			this.sourcesGridControl.Name = "sourcesGridControl";
			this.sourcesGridControl.RepositoryItems.AddRange(new CYMENEX.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemRemove});
			this.sourcesGridControl.Size = new System.Drawing.Size(750, 329);
			this.sourcesGridControl.TabIndex = 18;
			this.sourcesGridControl.ViewCollection.AddRange(new CYMENEX.XtraGrid.Views.Base.BaseView[] {
            this.sourcesGridView});
			this.sourcesGridControl.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnDrop);
			this.sourcesGridControl.DragOver += new System.Windows.Forms.DragEventHandler(this.OnDragOver);
			this.sourcesGridControl.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.OnGiveFeedback);
			// 
			// sourcesGridView
			// 
			this.sourcesGridView.Columns.AddRange(new CYMENEX.XtraGrid.Columns.GridColumn[] {
            this.gridCol_Source,
            this.gridCol_remove});
			this.sourcesGridView.GridControl = this.sourcesGridControl;
			this.sourcesGridView.Name = "sourcesGridView";
			this.sourcesGridView.OptionsCustomization.AllowGroup = false;
			this.sourcesGridView.OptionsCustomization.AllowSort = false;
			this.sourcesGridView.OptionsMenu.EnableGroupPanelMenu = false;
			this.sourcesGridView.OptionsMenu.ShowGroupSortSummaryItems = false;
			this.sourcesGridView.OptionsView.ShowGroupPanel = false;
			// 
			// gridCol_Source
			// 
			this.gridCol_Source.Caption = "Source";
			this.gridCol_Source.FieldName = "SourceName";
			this.gridCol_Source.Name = "gridCol_Source";
			this.gridCol_Source.OptionsColumn.AllowEdit = false;
			this.gridCol_Source.OptionsColumn.AllowMove = false;
			this.gridCol_Source.Visible = true;
			this.gridCol_Source.VisibleIndex = 0;
			this.gridCol_Source.Width = 150;
			// 
			// gridCol_remove
			// 
			this.gridCol_remove.ColumnEdit = this.repositoryItemRemove;
			this.gridCol_remove.MaxWidth = 20;
			this.gridCol_remove.Name = "gridCol_remove";
			this.gridCol_remove.OptionsColumn.AllowIncrementalSearch = false;
			this.gridCol_remove.OptionsColumn.AllowMerge = CYMENEX.Utils.DefaultBoolean.False;
			this.gridCol_remove.OptionsColumn.AllowMove = false;
			this.gridCol_remove.OptionsColumn.AllowSize = false;
			this.gridCol_remove.Visible = true;
			this.gridCol_remove.VisibleIndex = 1;
			this.gridCol_remove.Width = 20;
			// 
			// repositoryItemRemove
			// 
			this.repositoryItemRemove.AutoHeight = false;
			this.repositoryItemRemove.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.repositoryItemRemove.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(),
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Delete, "", -1, true, true, false, editorButtonImageOptions1, new CYMENEX.Utils.KeyShortcut(System.Windows.Forms.Keys.Delete), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, null, CYMENEX.Utils.ToolTipAnchor.Default)});
			this.repositoryItemRemove.ButtonsStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.repositoryItemRemove.Name = "repositoryItemRemove";
			this.repositoryItemRemove.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.repositoryItemRemove.Click += new System.EventHandler(this.OnRemoveTable);
			// 
			// columnsGridControl
			// 
			this.columnsGridControl.Location = new System.Drawing.Point(0, 339);
			this.columnsGridControl.MainView = this.columnsGridView;
			this.columnsGridControl.Margin = new System.Windows.Forms.Padding(0);
			this.columnsGridControl.Name = "columnsGridControl";
			this.columnsGridControl.Size = new System.Drawing.Size(750, 151);
			this.columnsGridControl.TabIndex = 18;
			this.columnsGridControl.ViewCollection.AddRange(new CYMENEX.XtraGrid.Views.Base.BaseView[] {
            this.columnsGridView});
			// 
			// columnsGridView
			// 
			this.columnsGridView.Columns.AddRange(new CYMENEX.XtraGrid.Columns.GridColumn[] {
            this.gridCol_Column,
            this.gridCol_Alias});
			this.columnsGridView.GridControl = this.columnsGridControl;
			this.columnsGridView.Name = "columnsGridView";
			this.columnsGridView.OptionsCustomization.AllowGroup = false;
			this.columnsGridView.OptionsCustomization.AllowSort = false;
			this.columnsGridView.OptionsMenu.EnableGroupPanelMenu = false;
			this.columnsGridView.OptionsMenu.ShowGroupSortSummaryItems = false;
			this.columnsGridView.OptionsView.ShowGroupPanel = false;
			// 
			// gridCol_Column
			// 
			this.gridCol_Column.Caption = "Column Name";
			this.gridCol_Column.FieldName = "DisplayName";
			this.gridCol_Column.Name = "gridCol_Column";
			this.gridCol_Column.OptionsColumn.AllowEdit = false;
			this.gridCol_Column.OptionsColumn.AllowMove = false;
			this.gridCol_Column.OptionsColumn.ReadOnly = true;
			this.gridCol_Column.Visible = true;
			this.gridCol_Column.VisibleIndex = 0;
			this.gridCol_Column.Width = 150;
			// 
			// gridCol_Alias
			// 
			this.gridCol_Alias.Caption = "Alias";
			this.gridCol_Alias.FieldName = "Alias";
			this.gridCol_Alias.Name = "gridCol_Alias";
			this.gridCol_Alias.OptionsColumn.AllowMove = false;
			this.gridCol_Alias.Visible = true;
			this.gridCol_Alias.VisibleIndex = 1;
			this.gridCol_Alias.Width = 150;
			// 
			// repositoryItemRemoveColumn
			// 
			this.repositoryItemRemoveColumn.AutoHeight = false;
			this.repositoryItemRemoveColumn.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.repositoryItemRemoveColumn.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(),
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Delete, "", -1, true, true, false, editorButtonImageOptions2, new CYMENEX.Utils.KeyShortcut(System.Windows.Forms.Keys.Delete), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, "", null, null, CYMENEX.Utils.ToolTipAnchor.Default)});
			this.repositoryItemRemoveColumn.ButtonsStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.repositoryItemRemoveColumn.Name = "repositoryItemRemoveColumn";
			this.repositoryItemRemoveColumn.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			// 
			// layoutControl1
			// 
			this.layoutControl1.AllowCustomization = false;
			this.layoutControl1.Controls.Add(this.sourcesGridControl);
			this.layoutControl1.Controls.Add(this.columnsGridControl);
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
			this.layoutControlItem2.Control = this.columnsGridControl;
			this.layoutControlItem2.Location = new System.Drawing.Point(0, 339);
			this.layoutControlItem2.Name = "layoutControlItem2";
			this.layoutControlItem2.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlItem2.Size = new System.Drawing.Size(750, 151);
			this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem2.TextVisible = false;
			// 
			// layoutControlItem1
			// 
			this.layoutControlItem1.Control = this.sourcesGridControl;
			this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem1.Name = "layoutControlItem1";
			this.layoutControlItem1.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlItem1.Size = new System.Drawing.Size(750, 329);
			this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem1.TextVisible = false;
			// 
			// splitterItem1
			// 
			this.splitterItem1.AllowHotTrack = true;
			this.splitterItem1.Location = new System.Drawing.Point(0, 329);
			this.splitterItem1.Name = "splitterItem1";
			this.splitterItem1.Size = new System.Drawing.Size(750, 10);
			// 
			// UnionNodeView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.Controls.Add(this.layoutControl1);
			this.Name = "UnionNodeView";
			((System.ComponentModel.ISupportInitialize)(this.sourcesGridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sourcesGridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemRemove)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.columnsGridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.columnsGridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemRemoveColumn)).EndInit();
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
