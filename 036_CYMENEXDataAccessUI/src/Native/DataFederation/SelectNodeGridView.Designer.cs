namespace CYMENEX.DataAccess.UI.Native.DataFederation
{
	partial class SelectNodeGridView
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			CYMENEX.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new CYMENEX.XtraEditors.Controls.EditorButtonImageOptions();
			CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new CYMENEX.Utils.SerializableAppearanceObject();
			CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new CYMENEX.Utils.SerializableAppearanceObject();
			CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new CYMENEX.Utils.SerializableAppearanceObject();
			CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new CYMENEX.Utils.SerializableAppearanceObject();
			this.gridControlSelection = new CYMENEX.XtraGrid.GridControl();
			this.gridView1 = new CYMENEX.XtraGrid.Views.Grid.GridView();
			this.gridCol_Column = new CYMENEX.XtraGrid.Columns.GridColumn();
			this.gridCol_Table = new CYMENEX.XtraGrid.Columns.GridColumn();
			this.gridCol_Alias = new CYMENEX.XtraGrid.Columns.GridColumn();
			this.gridColumn_remove = new CYMENEX.XtraGrid.Columns.GridColumn();
			this.repositoryItemRemove = new CYMENEX.XtraEditors.Repository.RepositoryItemButtonEdit();
			this.repositoryItemPopupContainerEditColumn = new CYMENEX.XtraEditors.Repository.RepositoryItemPopupContainerEdit();
			((System.ComponentModel.ISupportInitialize)(this.gridControlSelection)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemRemove)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemPopupContainerEditColumn)).BeginInit();
			this.SuspendLayout();
			// 
			// gridControlSelection
			// 
			this.gridControlSelection.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControlSelection.Location = new System.Drawing.Point(0, 0);
			this.gridControlSelection.MainView = this.gridView1;
			this.gridControlSelection.Name = "gridControlSelection";
			this.gridControlSelection.RepositoryItems.AddRange(new CYMENEX.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemPopupContainerEditColumn,
            this.repositoryItemRemove});
			this.gridControlSelection.Size = new System.Drawing.Size(600, 250);
			this.gridControlSelection.TabIndex = 18;
			this.gridControlSelection.ViewCollection.AddRange(new CYMENEX.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
			// 
			// gridView1
			// 
			this.gridView1.Columns.AddRange(new CYMENEX.XtraGrid.Columns.GridColumn[] {
            this.gridCol_Column,
            this.gridCol_Table,
            this.gridCol_Alias,
            this.gridColumn_remove});
			this.gridView1.GridControl = this.gridControlSelection;
			this.gridView1.Name = "gridView1";
			this.gridView1.OptionsCustomization.AllowGroup = false;
			this.gridView1.OptionsCustomization.AllowSort = false;
			this.gridView1.OptionsMenu.EnableGroupPanelMenu = false;
			this.gridView1.OptionsMenu.ShowGroupSortSummaryItems = false;
			this.gridView1.OptionsView.NewItemRowPosition = CYMENEX.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
			this.gridView1.OptionsView.ShowGroupPanel = false;
			this.gridView1.CustomDrawCell += new CYMENEX.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.OnGridSelection_CustomDrawCell);
			this.gridView1.CustomRowCellEdit += new CYMENEX.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.gridView1_CustomRowCellEdit);
			// 
			// gridCol_Column
			// 
			this.gridCol_Column.Caption = "Name";
			this.gridCol_Column.FieldName = "ColumnData";
			this.gridCol_Column.Name = "gridCol_Column";
			this.gridCol_Column.OptionsColumn.AllowMove = false;
			this.gridCol_Column.Visible = true;
			this.gridCol_Column.VisibleIndex = 0;
			this.gridCol_Column.Width = 150;
			// 
			// gridCol_Table
			// 
			this.gridCol_Table.Caption = "Table Name";
			this.gridCol_Table.FieldName = "Table";
			this.gridCol_Table.Name = "gridCol_Table";
			this.gridCol_Table.OptionsColumn.AllowEdit = false;
			this.gridCol_Table.OptionsColumn.AllowMove = false;
			this.gridCol_Table.Visible = true;
			this.gridCol_Table.VisibleIndex = 1;
			this.gridCol_Table.Width = 150;
			// 
			// gridCol_Alias
			// 
			this.gridCol_Alias.Caption = "Alias";
			this.gridCol_Alias.FieldName = "Alias";
			this.gridCol_Alias.Name = "gridCol_Alias";
			this.gridCol_Alias.OptionsColumn.AllowMove = false;
			this.gridCol_Alias.Visible = true;
			this.gridCol_Alias.VisibleIndex = 2;
			this.gridCol_Alias.Width = 150;
			
			// 
			// gridColumn_remove
			// 
			this.gridColumn_remove.ColumnEdit = this.repositoryItemRemove;
			this.gridColumn_remove.MaxWidth = 20;
			this.gridColumn_remove.Name = "gridColumn_remove";
			this.gridColumn_remove.OptionsColumn.AllowIncrementalSearch = false;
			this.gridColumn_remove.OptionsColumn.AllowMerge = CYMENEX.Utils.DefaultBoolean.False;
			this.gridColumn_remove.OptionsColumn.AllowMove = false;
			this.gridColumn_remove.OptionsColumn.AllowSize = false;
			this.gridColumn_remove.Visible = true;
			this.gridColumn_remove.VisibleIndex = 3;
			this.gridColumn_remove.Width = 20;
			
			// 
			// repositoryItemRemove
			// 
			this.repositoryItemRemove.AutoHeight = false;
			this.repositoryItemRemove.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.repositoryItemRemove.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Delete, "", -1, true, true, false, editorButtonImageOptions1, new CYMENEX.Utils.KeyShortcut(System.Windows.Forms.Keys.Delete), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, null, CYMENEX.Utils.ToolTipAnchor.Default)});
			this.repositoryItemRemove.ButtonsStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.repositoryItemRemove.Name = "repositoryItemRemove";
			this.repositoryItemRemove.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.repositoryItemRemove.Click += new System.EventHandler(this.OnGridRemoveSelectedColumn);
			// 
			// repositoryItemPopupContainerEditColumn
			// 
			this.repositoryItemPopupContainerEditColumn.AutoHeight = false;
			this.repositoryItemPopupContainerEditColumn.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo),
            new CYMENEX.XtraEditors.Controls.EditorButton()});
			this.repositoryItemPopupContainerEditColumn.Name = "repositoryItemPopupContainerEditColumn";
			this.repositoryItemPopupContainerEditColumn.ShowDropDown = CYMENEX.XtraEditors.Controls.ShowDropDown.DoubleClick;
			this.repositoryItemPopupContainerEditColumn.QueryResultValue += new CYMENEX.XtraEditors.Controls.QueryResultValueEventHandler(this.repositoryItemPopupContainerEditColumn_QueryResultValue);
			this.repositoryItemPopupContainerEditColumn.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.repositoryItemPopupContainerEditColumn_QueryPopUp);
			this.repositoryItemPopupContainerEditColumn.ButtonPressed += new CYMENEX.XtraEditors.Controls.ButtonPressedEventHandler(this.repositoryItemPopupContainerEditColumn_ButtonPressed);
			this.repositoryItemPopupContainerEditColumn.EditValueChanged += new System.EventHandler(this.repositoryItemPopupContainerEditColumn_EditValueChanged);
			// 
			// SelectNodeGridView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.gridControlSelection);
			this.Name = "SelectNodeGridView";
			this.Size = new System.Drawing.Size(600, 250);
			((System.ComponentModel.ISupportInitialize)(this.gridControlSelection)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemRemove)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemPopupContainerEditColumn)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private CYMENEX.XtraGrid.GridControl gridControlSelection;
		private CYMENEX.XtraGrid.Views.Grid.GridView gridView1;
		private CYMENEX.XtraGrid.Columns.GridColumn gridCol_Column;
		private CYMENEX.XtraGrid.Columns.GridColumn gridCol_Table;
		private CYMENEX.XtraGrid.Columns.GridColumn gridCol_Alias;
		private CYMENEX.XtraGrid.Columns.GridColumn gridColumn_remove;
		private CYMENEX.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemRemove;
		private CYMENEX.XtraEditors.Repository.RepositoryItemPopupContainerEdit repositoryItemPopupContainerEditColumn;
	}
}
