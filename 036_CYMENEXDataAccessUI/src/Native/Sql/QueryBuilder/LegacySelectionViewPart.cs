/*
 * Shows the tables and columns of a query selection as a two-level tree and turns user actions
 * into events for the code that owns the selection. The tree is bound to a SelectionItemData.List
 * whose records link through Id and Parent, so tables sit at level 0 and their columns at level 1.
 * Dragging an AvailableTable onto the tree, Delete, the context menu and the join buttons raise
 * AddTable, RemoveTable, EditJoin and AddTableWithFK. The handlers are expected to change the
 * list, and the tree shows the result. Check boxes are written back into each record's Selected
 * field, and Rebuild reads them out again after the data changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CYMENEX.DataAccess.Localization;
using CYMENEX.DataAccess.Native.Sql.QueryBuilder;
using CYMENEX.DataAccess.UI.Localization;
using CYMENEX.Skins;
using CYMENEX.Utils.DragDrop;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraBars;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.XtraTreeList;
using CYMENEX.XtraTreeList.Columns;
using CYMENEX.XtraTreeList.Nodes;
using CYMENEX.XtraTreeList.Nodes.Operations;

namespace CYMENEX.DataAccess.UI.Native.Sql.QueryBuilder
{
	/// <summary>
	/// This is a pure-code viewpart for the selection, to allow custom projects to use a MVVM-like approach. 
	/// </summary>
	public class LegacySelectionViewPart : TreeList, ISelectionViewPart
	{
		/// <summary>
		/// Holds the same list that is bound as DataSource; DeleteNodeFromSelection reads it to see
		/// whether a RemoveTable handler really removed the table.
		/// </summary>
		protected CYMENEX.DataAccess.Native.Sql.QueryBuilder.SelectionItemData.List viewModel;
		bool ISelectionViewPart.Enabled {
			get {return Enabled;}
			set { Enabled = value; }
		}

		/// <summary>
		/// Each of these four is raised only when it has a subscriber; with none, the matching
		/// drop, delete, edit or join action does nothing.
		/// </summary>
		public event EventHandler<TableEventArgs> AddTable;
		public event EventHandler<TableEventArgs> RemoveTable;
		public event EventHandler<TableEventArgs> EditJoin;
		public event EventHandler<ColumnEventArgs> AddTableWithFK;
		#region Previously used events
		/// <summary>
		/// The events in this region have empty add and remove accessors, so subscribing has no
		/// effect and they can never be raised.
		/// </summary>
		public event EventHandler<RelationEventArgs> AddRelation {
			add { }
			remove { }
		}

		public event EventHandler<RelationEventArgs> ReverseRelation {
			add { }
			remove { }
		}

		public event EventHandler<RelationEventArgs> RemoveRelation {
			add { }
			remove { }
		}

		public event EventHandler<RelationEventArgs> EditRelation {
			add { }
			remove { }
		}

		public event EventHandler<AddColumnEventArgs> SelectColumn {
			add { }
			remove { }
		}

		public event EventHandler<ColumnEventArgs> DeselectColumn {
			add { }
			remove { }
		}

		public event EventHandler<TableSetSelectedEventArgs> TableSetSelected {
			add { }
			remove { }
		}

		public event EventHandler<AddAllColumnsEventArgs> SelectAllColumns {
			add { }
			remove { }
		}

		public event EventHandler<ColumnEventArgs> ChangeSortedAsc {
			add { }
			remove { }
		}

		public event EventHandler<ColumnEventArgs> ChangeSortedDesc {
			add { }
			remove { }
		}

		public event EventHandler<ColumnEventArgs> ChangeGroupedBy {
			add { }
			remove { }
		}

		public event EventHandler<ShowMessageEventArgs> ShowError {
			add { }
			remove { }
		}

		public event EventHandler<TableEventArgs> SelectTable {
			add { }
			remove { }
		}
		#endregion

		private readonly XtraForm ownerForm;
		/// <summary>
		/// Both display-name functions may be null. Then names are shown raw, and the Condition
		/// column is not formatted by GetConditionStringDisplayText.
		/// </summary>
		private readonly Func<string, string> getTableDisplayNameFunc;
		private readonly Func<string, string, string> getColumnDisplayNameFunc;

		/// <summary>
		/// Returns the base collection captured in the constructor, which by then also holds the
		/// five editors created there.
		/// </summary>
		public override CYMENEX.XtraEditors.Repository.RepositoryItemCollection RepositoryItems {
			get { return this.repositoryItems; }
		}
		protected RepositoryItemCheckEdit repositoryItemCheckEditSelection;
		protected RepositoryItemButtonEdit repositoryItemButtonEditConditionDefault;
		protected RepositoryItemButtonEdit repositoryItemButtonEditEditJoin;
		protected RepositoryItemButtonEdit repositoryItemButtonEditAddJoin;
		protected RepositoryItemButtonEdit repositoryItemButtonEditJoined;

		private readonly RepositoryItemCollection repositoryItems;

		private Brush criticalBrush;
		/// <summary>
		/// Created on first use from the skin's critical color and kept for the life of the
		/// control; Dispose frees it only if it was created.
		/// </summary>
		private Brush CriticalBrush {
			get { return criticalBrush ?? (criticalBrush = new SolidBrush(CommonColors.GetCriticalColor(this.LookAndFeel))); }
		}

		#region Controls
		/// <summary>
		/// Set on each mouse click; tlSelection_MouseMove starts a drag only once the pointer has
		/// left this point.
		/// </summary>
		private Point lastMouseDownLocation;
		#endregion

		public LegacySelectionViewPart(IContainer owner, XtraForm ownerForm) : this(owner, ownerForm, null, null) {}
		/// <summary>
		/// Designer setup must run before LocalizeComponent, which overwrites captions that
		/// InitializeComponent assigns.
		/// </summary>
		public LegacySelectionViewPart(IContainer owner, XtraForm ownerForm, Func<string, string> getTableDisplayNameFunc, Func<string, string, string> getColumnDisplayNameFunc) {
			InitializeComponent();
			LocalizeComponent();
			// These editors are not columns' default editors; tlSelection_CustomNodeCellEdit picks
			// one per cell at display time.
			this.repositoryItemCheckEditSelection = new RepositoryItemCheckEdit();
			this.repositoryItemButtonEditConditionDefault = new RepositoryItemButtonEdit();
			this.repositoryItemButtonEditEditJoin = new RepositoryItemButtonEdit();
			this.repositoryItemButtonEditAddJoin = new RepositoryItemButtonEdit();
			this.repositoryItemButtonEditJoined = new RepositoryItemButtonEdit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditSelection)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditConditionDefault)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditEditJoin)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditAddJoin)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditJoined)).BeginInit();

			var button1Color = new CYMENEX.Utils.SerializableAppearanceObject();
			var button3Color = new CYMENEX.Utils.SerializableAppearanceObject();
			// 
			// repositoryItemCheckEditSelection
			// 
			this.repositoryItemCheckEditSelection.AutoHeight = false;
			this.repositoryItemCheckEditSelection.Name = "repositoryItemCheckEditSelection";
			// Posts the editor value as soon as the box changes, so the record updates without
			// leaving the cell.
			this.repositoryItemCheckEditSelection.CheckedChanged += new System.EventHandler(this.repositoryItemCheckEditSelection_CheckedChanged);
			// 
			// repositoryItemButtonEditConditionDefault
			// 
			this.repositoryItemButtonEditConditionDefault.AutoHeight = false;
			this.repositoryItemButtonEditConditionDefault.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
				new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Ellipsis, "", -1, true, false, false, CYMENEX.XtraEditors.ImageLocation.MiddleLeft, null, new CYMENEX.Utils.KeyShortcut(System.Windows.Forms.Keys.None), button1Color, "", null, null, true)
			});
			this.repositoryItemButtonEditConditionDefault.Name = "repositoryItemButtonEditConditionDefault";
			this.repositoryItemButtonEditConditionDefault.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			// A Delete key in the condition cell removes the whole table (see
			// repositoryItemTextEditConditionDefault_KeyUp).
			this.repositoryItemButtonEditConditionDefault.KeyUp += new System.Windows.Forms.KeyEventHandler(this.repositoryItemTextEditConditionDefault_KeyUp);
			// 
			// repositoryItemButtonEditEditJoin
			// 
			this.repositoryItemButtonEditEditJoin.AutoHeight = false;
			this.repositoryItemButtonEditEditJoin.Buttons.Add(new CYMENEX.XtraEditors.Controls.EditorButton());
			this.repositoryItemButtonEditEditJoin.Name = "repositoryItemButtonEditEditJoin";
			this.repositoryItemButtonEditEditJoin.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			this.repositoryItemButtonEditEditJoin.ButtonClick += new CYMENEX.XtraEditors.Controls.ButtonPressedEventHandler(this.repositoryItemButtonEditEditJoin_ButtonClick);

			this.repositoryItemButtonEditAddJoin.AutoHeight = false;
			this.repositoryItemButtonEditAddJoin.Buttons.Add(
				new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Glyph) {Image = ImageHelper.GetImage("JoinTable")}
			);
			this.repositoryItemButtonEditAddJoin.Name = "repositoryItemButtonEditAddJoin";
			// Read-only hides any text; the glyph button alone raises AddTableWithFK through its
			// click handler.
			this.repositoryItemButtonEditAddJoin.ReadOnly = true;
			this.repositoryItemButtonEditAddJoin.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			this.repositoryItemButtonEditAddJoin.ButtonClick += new CYMENEX.XtraEditors.Controls.ButtonPressedEventHandler(this.repositoryItemButtonEditAddJoin_ButtonClick);
			// 
			// repositoryItemButtonEditJoined
			// 
			this.repositoryItemButtonEditJoined.AutoHeight = false;
			this.repositoryItemButtonEditJoined.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
				new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, false, true, true, CYMENEX.XtraEditors.ImageLocation.MiddleLeft, ImageHelper.GetImage("TableJoined"), new CYMENEX.Utils.KeyShortcut(System.Windows.Forms.Keys.None), button3Color, "", null, null, true)
			});
			this.repositoryItemButtonEditJoined.Name = "repositoryItemButtonEditJoined";
			this.repositoryItemButtonEditJoined.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			// 
			// repositoryItems
			// 
			this.repositoryItems = base.RepositoryItems;
			// Editors must be in this collection before the tree can assign them to cells.
			this.repositoryItems.AddRange(new CYMENEX.XtraEditors.Repository.RepositoryItem[] {
				this.repositoryItemCheckEditSelection,
				this.repositoryItemButtonEditEditJoin,
				this.repositoryItemButtonEditAddJoin,
				this.repositoryItemButtonEditJoined,
				this.repositoryItemButtonEditConditionDefault
				});

			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditSelection)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditConditionDefault)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditEditJoin)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditAddJoin)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditJoined)).EndInit();

			this.ownerForm = ownerForm;
			this.getTableDisplayNameFunc = getTableDisplayNameFunc;
			this.getColumnDisplayNameFunc = getColumnDisplayNameFunc;

			// Handlers are attached last, after every column and editor exists, because they use
			// those fields directly.
			NodeChanged += tlSelection_NodeChanged;
			GetNodeDisplayValue += OnGetNodeDisplayValue;
			CustomNodeCellEdit += tlSelection_CustomNodeCellEdit;
			AfterCheckNode += tlSelection_AfterCheckNode;
			CalcNodeDragImageIndex += tlSelection_CalcNodeDragImageIndex;
			CustomDrawNodeCell += tlSelection_CustomDrawNodeCell;
			DragDrop += tlSelection_DragDrop;
			DragOver += tlSelection_DragOver;
			GiveFeedback += tlSelection_GiveFeedback;
			KeyUp += tlSelection_KeyUp;
			MouseClick += tlSelection_MouseClick;
			MouseMove += tlSelection_MouseMove;
		}

		/// <summary>
		/// Runs after InitializeComponent and replaces the fixed designer captions with localized
		/// strings.
		/// </summary>
		void LocalizeComponent()
		{
			colName1.Caption = DataAccessUILocalizer.GetString(DataAccessUIStringId.QueryBuilder_selectionSiteList_colName_Caption);
			
			barButtonItemRename.Caption = DataAccessUILocalizer.GetString(DataAccessUIStringId.QueryBuilder_tableList_menuItem_Rename);
			barButtonItemDelete.Caption = DataAccessUILocalizer.GetString(DataAccessUIStringId.QueryBuilder_tableList_menuItem_Remove);
		}

		public Control AsControl {
			get { return this; }
		}
		#region Initialization
		/// <summary>
		/// Opens the bar manager, its controller and the popup menu for batch setup together with
		/// the tree; EndInit closes them.
		/// </summary>
		public override void BeginInit()
		{
			base.BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
		}
		public void Initialize()
		{
		}
		/// <summary>
		/// Closes the objects opened in BeginInit once the tree itself has finished initializing.
		/// </summary>
		public override void EndInit()
		{
			base.EndInit();
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).EndInit();
		}
		#endregion

		#region Data
		/// <summary>
		/// Setting this keeps the list in viewModel and also binds it to the tree, so both always
		/// refer to the same list.
		/// </summary>
		SelectionItemData.List ISelectionViewPart.DataSource {
			get { return this.viewModel; }
			set {
				this.viewModel = value;
				this.DataSource = value;
			}
		}
		/// <summary>
		/// Lists lookup entries in tree order. The first has no table or column, then each table is
		/// followed by its columns. For table A with columns x and y the result is (null,null),
		/// (A,null), (A,x), (A,y).
		/// </summary>
		public virtual IEnumerable<ColumnLookUpDataItem> ColumnLookUpData()
		{
			yield return new ColumnLookUpDataItem(null, null);
			foreach (TreeListNode tableNode in Nodes) {
				string tableName = (string)tableNode.GetValue(colName1);
				yield return new ColumnLookUpDataItem(tableName, null);
				foreach (TreeListNode columnNode in tableNode.Nodes)
					yield return new ColumnLookUpDataItem(tableName, (string)columnNode.GetValue(colName1));
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Forces the tree to build its nodes, then sets every node's check box from its record's
		/// Selected value.
		/// </summary>
		public void Rebuild() {
			ForceInitialize();
			this.NodesIterator.DoOperation(new InitialStateTreeListOperation());
		}
		#endregion

		#region Events

		#region Dragging and Dropping
		/// <summary>
		/// Returning true marks Delete as handled even when nothing is deleted, so the base tree
		/// never acts on it.
		/// </summary>
		protected override bool ProcessDialogKey(Keys keyData) {
			if (keyData == Keys.Delete) {
				TreeListNode tableNode = this.FocusedNode;
				if (tableNode == null || tableNode.Level != 0) // do not delete subnodes to keep table references
					return true;

				CloseEditor();

				DeleteNodeFromSelection(tableNode);

				return true;
			}
			return base.ProcessDialogKey(keyData);
		}
		/// <summary>
		/// Writes the node's own check into its record. Then the check states of its child nodes,
		/// which recursive checking may have changed, are copied into their records as well.
		/// </summary>
		void tlSelection_AfterCheckNode(object sender, NodeEventArgs e)
		{
			((SelectionItemData)e.Node.TreeList.GetDataRecordByNode(e.Node)).Selected = e.Node.Checked;
			e.Node.TreeList.NodesIterator.DoLocalOperation(new SetBoundFieldTreeListOperation(), e.Node.Nodes);
		}
		/// <summary>
		/// An index of -1 means no image is shown while dragging a node.
		/// </summary>
		private void tlSelection_CalcNodeDragImageIndex(object sender, CalcNodeDragImageIndexEventArgs e) {
			e.ImageIndex = -1;
		}
		/// <summary>
		/// Replaces the default drawing of the Name cell. Each flag present draws a 16-pixel icon
		/// and narrows the rectangle, in the order group, summary, ascending, descending. A column
		/// that is grouped and sorted ascending shows two icons and then its text. Missing items
		/// are drawn in the critical color.
		/// </summary>
		private void tlSelection_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e) {
			if (e.Column == colName1) {
				var contentRect = e.EditViewInfo.ContentRect;
				
				if (GetBooleanColumnValue(e.Node, colGroupedBy))
					contentRect = ImageHelper.DrawIcon(e.Cache, contentRect, "GroupBy").NewContentArea;
				if (GetBooleanColumnValue(e.Node, colAggregated))
					contentRect = ImageHelper.DrawIcon(e.Cache, contentRect, "Summary_16x16").NewContentArea;
				if (GetBooleanColumnValue(e.Node, colSortedAsc))
					contentRect = ImageHelper.DrawIcon(e.Cache, contentRect, "SortAsc_16x16").NewContentArea;
				if (GetBooleanColumnValue(e.Node, colSortedDesc))
					contentRect = ImageHelper.DrawIcon(e.Cache, contentRect, "SortDesc_16x16").NewContentArea;

				var textBrush = GetBooleanColumnValue(e.Node, colIsMissing)
					? CriticalBrush
					: e.Appearance.GetForeBrush(e.Cache);

				ImageHelper.DrawText(e.Cache, e.Appearance.Font, textBrush, contentRect, false, e.CellText);

				e.Handled = true;
			}
		}
		/// <summary>
		/// Treats null or any non-boolean value as false.
		/// </summary>
		static bool GetBooleanColumnValue(TreeListNode node, TreeListColumn column) {
			var value = node.GetValue(column) as bool?;
			return value.HasValue && value.Value;
		}
		/// <summary>
		/// Chooses the editor of each Condition cell. A table with a condition gets the edit-join
		/// button, and a table without one keeps the default editor. A column's ForeignKey state
		/// picks add-join, joined, or no editor. A null state, or a state not handled by the
		/// switch, leaves the cell without an editor or with the default one.
		/// </summary>
		private void tlSelection_CustomNodeCellEdit(object sender, GetCustomNodeCellEditEventArgs e) {
			if (e.Column == colCondition) {
				if (e.Node.ParentNode == null) {
					if (e.Node.GetValue(colCondition) != null)
						e.RepositoryItem = this.repositoryItemButtonEditEditJoin;
				}
				else
				{
					var state = e.Node.GetValue(colForeignKey);
					if (state == null) {
						e.RepositoryItem = null;
						return;
					}
					switch ((SelectionItemData.FKState)state) {
						case SelectionItemData.FKState.RelationAvailable:
							e.RepositoryItem = this.repositoryItemButtonEditAddJoin;
							break;
						case SelectionItemData.FKState.RelationCreated:
							e.RepositoryItem = this.repositoryItemButtonEditJoined;
							break;
						case SelectionItemData.FKState.NoRelationAvailable:
							e.RepositoryItem = null;
							break;
						default:
							break;
					}
				}
			}
		}
		/// <summary>
		/// Only drags that carry an AvailableTable add a table. Other data, such as a SelectedTable
		/// dragged from this tree, is ignored here.
		/// </summary>
		void tlSelection_DragDrop(object sender, DragEventArgs e) {
			if (this.AddTable == null)
				return;

			if (e.Data.GetDataPresent(typeof(AvailableTable)))
			{
				var tables = (AvailableTable) e.Data.GetData(typeof(AvailableTable));
				this.AddTable(this, new TableEventArgs(tables.TableName));
			}
		}

		/// <summary>
		/// Accepts an AvailableTable as a copy; everything else, including this tree's own table
		/// drags, shows the no-drop effect.
		/// </summary>
		void tlSelection_DragOver(object sender, DragEventArgs e) {
			e.Effect = (e.Data.GetDataPresent(typeof(AvailableTable))) ? DragDropEffects.Copy : DragDropEffects.None;
		}
		/// <summary>
		/// A Move effect comes only from a table dragged out of this tree in tlSelection_MouseMove,
		/// and it shows the remove cursor.
		/// </summary>
		void tlSelection_GiveFeedback(object sender, GiveFeedbackEventArgs e)
		{
			if ((e.Effect & DragDropEffects.Move) == DragDropEffects.Move) {
				e.UseDefaultCursors = false;
				Cursor.Current = DragManager.DragRemoveCursor;
			} else
				e.UseDefaultCursors = true;
		}
		#endregion
		/// <summary>
		/// F2 starts renaming in the same way as the context menu's Rename item.
		/// </summary>
		void tlSelection_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F2)
				RenameFocusedTableInSelection();
		}
		/// <summary>
		/// The context menu opens only for a right-click on a table row's Name cell, after that row
		/// is focused so the menu items act on it.
		/// </summary>
		void tlSelection_MouseClick(object sender, MouseEventArgs e)
		{
			this.lastMouseDownLocation = e.Location;
			if (e.Button == MouseButtons.Right)
			{
				TreeListHitInfo hit = CalcHitInfo(e.Location);
				if (hit.Node != null && hit.Node.Level == 0 && hit.Column == colName1) { // cant remove rows from deeper levels
					FocusedNode = hit.Node;
					popupMenu1.ShowPopup(PointToScreen(e.Location));
				}
			}
		}
		/// <summary>
		/// A plain left-button move away from the last click point starts a Move drag of a table
		/// name as SelectedTable. Column rows and empty names are never dragged.
		/// </summary>
		void tlSelection_MouseMove(object sender, MouseEventArgs e) {
			if (e.Button == MouseButtons.Left && ModifierKeys == Keys.None && this.lastMouseDownLocation != e.Location) {
				TreeListHitInfo hit = CalcHitInfo(e.Location);
				if (hit.Node != null && hit.Node.ParentNode == null && hit.Column == colName1) {
					// only columns from the root node (tables)
					var value = hit.Node.GetValue(colName1);
					var name = value != null ? value.ToString() : null;
					if (!string.IsNullOrEmpty(name))
						DoDragDrop(new SelectedTable(name), DragDropEffects.Move);
				}
			}
		}
		/// <summary>
		/// Opens a collapsed table as soon as a column is added under it.
		/// </summary>
		private void tlSelection_NodeChanged(object sender, NodeChangedEventArgs e) {
			// expand node automatically if child was added
			if (e.ChangeType == NodeChangeTypeEnum.Add && e.Node.ParentNode != null && !e.Node.ParentNode.Expanded)
				e.Node.ParentNode.Expanded = true;
		}
		/// <summary>
		/// The focused node is a column row, because this editor is only assigned to level-1 cells.
		/// Its parent gives the table name for the event.
		/// </summary>
		private void repositoryItemButtonEditAddJoin_ButtonClick(object sender, CYMENEX.XtraEditors.Controls.ButtonPressedEventArgs e) {
			if (this.AddTableWithFK == null)
				return;

			var columnNode = FocusedNode;
			var column = (string)columnNode.GetValue(colName1);
			var table = (string)columnNode.ParentNode.GetValue(colName1);
			this.AddTableWithFK(this, new ColumnEventArgs(table, column));
		}
		/// <summary>
		/// Only table rows get this editor, so the focused node's Name is a table name.
		/// </summary>
		private void repositoryItemButtonEditEditJoin_ButtonClick(object sender, CYMENEX.XtraEditors.Controls.ButtonPressedEventArgs e) {
			if (this.EditJoin == null)
				return;
			this.EditJoin(this, new TableEventArgs((string)FocusedNode.GetValue(colName1)));
		}
		void repositoryItemCheckEditSelection_CheckedChanged(object sender, EventArgs e)
		{
			PostEditor();
		}
		/// <summary>
		/// Delete inside a condition cell closes the editor first. It then removes the owning
		/// table, or the row itself when the row is already a table.
		/// </summary>
		void repositoryItemTextEditConditionDefault_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyData == Keys.Delete)
			{
				CloseEditor();

				TreeListNode focusedNode = this.FocusedNode;
				//don't delete group nodes with conditions
				DeleteNodeFromSelection(focusedNode.ParentNode ?? focusedNode);
			}
		}
		void barButtonItemRename_ItemClick(object sender, ItemClickEventArgs e)
		{
			RenameFocusedTableInSelection();
		}
		/// <summary>
		/// Deletes the focused row's table even when a column row is focused.
		/// </summary>
		void barButtonItemDelete_ItemClick(object sender, ItemClickEventArgs e)
		{
			var focusedNode = this.FocusedNode;
			if (focusedNode == null)
				return;

			//don't delete group nodes with conditions
			DeleteNodeFromSelection(focusedNode.ParentNode ?? focusedNode);
		}
		/// <summary>
		/// For Name, table rows are mapped through the table function and column rows through the
		/// column function with the parent's table name. A null name shows the localized caption
		/// for a columns-parent row.
		/// </summary>
		void OnGetNodeDisplayValue(object sender, GetNodeDisplayValueEventArgs e)
		{
			if (e.Column == colName1) {
				if (e.Value != null) {
					if (e.Node.ParentNode == null) {
						if (this.getTableDisplayNameFunc != null)
							e.Value = this.getTableDisplayNameFunc(e.Value.ToString());
					} else {
						if (this.getColumnDisplayNameFunc != null)
							e.Value = this.getColumnDisplayNameFunc(e.Node.ParentNode.GetValue(colName1).ToString(), e.Value.ToString());
					}
				} else
					e.Value = DataAccessLocalizer.GetString(DataAccessStringId.QueryBuilder_QueryDefinitionSelectSiteList_ColumnsParent_Caption);
			}
			// The raw Condition value is shown unchanged unless both display-name functions are
			// given, since formatting needs both.
			if (e.Column == colCondition)
				if (getTableDisplayNameFunc != null && getColumnDisplayNameFunc != null)
					e.Value = GetConditionStringDisplayText(e.Value as ConditionStringInfo);
		}
		#endregion

		#region Utility
		/// <summary>
		/// Builds the join text from a localized format. Each column becomes [table].[column] using
		/// display names, and the columns are joined by the localized or-separator. With a JoinType
		/// set, the format gets it as argument 0 and the column list as argument 1; without it, the
		/// list is argument 0.
		/// </summary>
		string GetConditionStringDisplayText(ConditionStringInfo info)
		{
			if (info == null)
				return string.Empty;

			var formatString = DataAccessLocalizer.GetString(info.Format);
			var columns = string.Join(DataAccessLocalizer.GetString(DataAccessStringId.Common_OrSeparator),
				info.Columns.Select(
					columnInfo => string.Format("[{0}].[{1}]",
						getTableDisplayNameFunc(columnInfo.Table),
						getColumnDisplayNameFunc(columnInfo.Table, columnInfo.Column))
				)
			);
			//make sure the formatstring does support args
			return info.JoinType != null ?
				string.Format(formatString, info.JoinType, columns) :
				string.Format(formatString, columns);
		}
		/// <summary>
		/// Raises RemoveTable and moves focus only if the table is really gone from the list
		/// afterward. A handler that refuses removal leaves focus unchanged.
		/// </summary>
		void DeleteNodeFromSelection(TreeListNode node)
		{
			if (this.RemoveTable == null)
				return;

			// Picks the row just above the deleted one. If it is a column, focus goes to its
			// table, and that table's expanded state is restored after the list changes. Example:
			// deleting table Orders below column Id of Customers focuses Customers.
			var pos = GetVisibleIndexByNode(node);
			var focusOnNode = GetNodeByVisibleIndex(pos - 1); //move focus to node above deleted one if possible
			var newFocusTableNodeExpanded = false;
			if (focusOnNode != null) {
				if (focusOnNode.ParentNode != null)
					focusOnNode = focusOnNode.ParentNode;
				newFocusTableNodeExpanded = focusOnNode.Expanded;
			}
			var table = node.GetValue(colName1).ToString();

			this.RemoveTable(this, new TableEventArgs(table));

			// The view model is checked by name, so any remaining item named like the table counts
			// as not removed.
			if(this.viewModel.All(item => item.Name != table))
				//ok, removing is allowed by using ev handler
				if (focusOnNode != null) {
					this.FocusedNode = focusOnNode;
					this.FocusedNode.Expanded = newFocusTableNodeExpanded;
				}
		}
		/// <summary>
		/// Frees the designer container, which owns the bar manager, controller and popup menu, and
		/// the lazily made brush.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
				if (criticalBrush != null)
					criticalBrush.Dispose();
			}
			base.Dispose(disposing);
		}


		/// <summary>
		/// Does nothing when no column is focused; otherwise it focuses Name and opens its editor.
		/// </summary>
		void RenameFocusedTableInSelection()
		{
			if (FocusedColumn == null)
				return;
			FocusedColumn = colName1;
			// Name is read-only by default, so editing is allowed only for this rename and
			// switched off again when the editor cannot open or when it loses focus.
			colName1.OptionsColumn.AllowEdit = true;
			ShowEditor();
			if (this.ActiveEditor == null) {
				colName1.OptionsColumn.AllowEdit = false;
				return;
			}
			// A new Leave handler is attached each time an editor opens for renaming.
			this.ActiveEditor.Leave += (o, args) => {
				colName1.OptionsColumn.AllowEdit = false;
			};
		}

		#region designer

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Each column binds one SelectionItemData field by FieldName. Columns without Visible set
		/// stay hidden and only supply values for drawing and editor choice.
		/// </summary>
		protected TreeListColumn colSelected;
		protected TreeListColumn colName1;
		protected TreeListColumn colCondition;
		protected TreeListColumn colAggregated;
		protected TreeListColumn colSortedAsc;
		protected TreeListColumn colSortedDesc;
		protected TreeListColumn colGroupedBy;
		protected TreeListColumn colForeignKey;
		protected TreeListColumn colIsMissing;

		protected CYMENEX.XtraBars.PopupMenu popupMenu1;
		protected CYMENEX.XtraBars.BarListItem barListItem1;
		protected CYMENEX.XtraBars.BarManager barManager1;
		protected CYMENEX.XtraBars.BarButtonItem barButtonItemRename;
		protected CYMENEX.XtraBars.BarButtonItem barButtonItemDelete;
		protected CYMENEX.XtraBars.BarAndDockingController barAndDockingController1;
		protected CYMENEX.XtraBars.BarDockControl barDockControlTop;
		protected CYMENEX.XtraBars.BarDockControl barDockControlBottom;
		protected CYMENEX.XtraBars.BarDockControl barDockControlLeft;
		protected CYMENEX.XtraBars.BarDockControl barDockControlRight;

		/// <summary>
		/// Builds the columns, the bar manager and the popup menu. It binds records by Id and
		/// Parent, with Parent equal to -1 marking root (table) rows, and enables recursive check
		/// boxes.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.colSelected = new CYMENEX.XtraTreeList.Columns.TreeListColumn();
			this.colName1 = new CYMENEX.XtraTreeList.Columns.TreeListColumn();
			this.colCondition = new CYMENEX.XtraTreeList.Columns.TreeListColumn();
			this.colAggregated = new CYMENEX.XtraTreeList.Columns.TreeListColumn();
			this.colSortedAsc = new CYMENEX.XtraTreeList.Columns.TreeListColumn();
			this.colSortedDesc = new CYMENEX.XtraTreeList.Columns.TreeListColumn();
			this.colGroupedBy = new CYMENEX.XtraTreeList.Columns.TreeListColumn();
			this.colForeignKey = new CYMENEX.XtraTreeList.Columns.TreeListColumn();
			this.colIsMissing = new CYMENEX.XtraTreeList.Columns.TreeListColumn();
			this.barDockControlTop = new CYMENEX.XtraBars.BarDockControl();
			this.barManager1 = new CYMENEX.XtraBars.BarManager(this.components);
			this.barAndDockingController1 = new CYMENEX.XtraBars.BarAndDockingController(this.components);
			this.barDockControlBottom = new CYMENEX.XtraBars.BarDockControl();
			this.barDockControlLeft = new CYMENEX.XtraBars.BarDockControl();
			this.barDockControlRight = new CYMENEX.XtraBars.BarDockControl();
			this.barListItem1 = new CYMENEX.XtraBars.BarListItem();
			this.barButtonItemRename = new CYMENEX.XtraBars.BarButtonItem();
			this.barButtonItemDelete = new CYMENEX.XtraBars.BarButtonItem();
			this.popupMenu1 = new CYMENEX.XtraBars.PopupMenu(this.components);
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// colSelected
			// 
			this.colSelected.FieldName = "Selected";
			this.colSelected.Name = "colSelected";
			this.colSelected.OptionsColumn.AllowMove = false;
			this.colSelected.OptionsColumn.AllowSort = false;
			this.colSelected.Width = 63;
			// 
			// colName1
			// 
			this.colName1.Caption = "Name";
			this.colName1.FieldName = "Name";
			this.colName1.MinWidth = 54;
			this.colName1.Name = "colName1";
			this.colName1.OptionsColumn.AllowEdit = false;
			this.colName1.OptionsColumn.AllowMove = false;
			this.colName1.OptionsColumn.AllowSort = false;
			this.colName1.Visible = true;
			this.colName1.VisibleIndex = 0;
			this.colName1.Width = 188;
			// 
			// colCondition
			// 
			this.colCondition.Caption = "JoinInformation";
			this.colCondition.FieldName = "Condition";
			this.colCondition.Name = "colCondition";
			this.colCondition.OptionsColumn.AllowMove = false;
			this.colCondition.OptionsColumn.ReadOnly = true;
			this.colCondition.ShowButtonMode = CYMENEX.XtraTreeList.ShowButtonModeEnum.ShowAlways;
			this.colCondition.Visible = true;
			this.colCondition.VisibleIndex = 1;
			this.colCondition.Width = 233;
			// 
			// colAggregated
			// 
			this.colAggregated.FieldName = "Aggregated";
			this.colAggregated.Name = "colAggregated";
			this.colAggregated.OptionsColumn.AllowEdit = false;
			this.colAggregated.OptionsColumn.ReadOnly = true;
			this.colAggregated.Width = 70;
			// 
			// colSortedAsc
			// 
			this.colSortedAsc.FieldName = "SortedAsc";
			this.colSortedAsc.Name = "colSortedAsc";
			this.colSortedAsc.OptionsColumn.AllowEdit = false;
			this.colSortedAsc.OptionsColumn.ReadOnly = true;
			this.colSortedAsc.Width = 70;
			// 
			// colSortedDesc
			// 
			this.colSortedDesc.FieldName = "SortedDesc";
			this.colSortedDesc.Name = "colSortedDesc";
			// 
			// colGroupedBy
			// 
			this.colGroupedBy.FieldName = "GroupedBy";
			this.colGroupedBy.Name = "colGroupedBy";
			// 
			// colForeignKey
			// 
			this.colForeignKey.FieldName = "ForeignKey";
			this.colForeignKey.Name = "colForeignKey";
			// 
			// colIsMissing
			// 
			this.colIsMissing.FieldName = "IsMissing";
			this.colIsMissing.Name = "colIsMissing";
			// 
			// barDockControlTop
			// 
			this.barDockControlTop.CausesValidation = false;
			this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
			this.barDockControlTop.Manager = this.barManager1;
			this.barDockControlTop.Size = new System.Drawing.Size(400, 0);
			// 
			// barManager1
			// 
			this.barManager1.Controller = this.barAndDockingController1;
			this.barManager1.DockControls.Add(this.barDockControlTop);
			this.barManager1.DockControls.Add(this.barDockControlBottom);
			this.barManager1.DockControls.Add(this.barDockControlLeft);
			this.barManager1.DockControls.Add(this.barDockControlRight);
			this.barManager1.Form = this;
			this.barManager1.Items.AddRange(new CYMENEX.XtraBars.BarItem[] {
            this.barListItem1,
            this.barButtonItemRename,
            this.barButtonItemDelete});
			this.barManager1.MaxItemId = 3;
			// 
			// barDockControlBottom
			// 
			this.barDockControlBottom.CausesValidation = false;
			this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.barDockControlBottom.Location = new System.Drawing.Point(0, 200);
			this.barDockControlBottom.Manager = this.barManager1;
			this.barDockControlBottom.Size = new System.Drawing.Size(400, 0);
			// 
			// barDockControlLeft
			// 
			this.barDockControlLeft.CausesValidation = false;
			this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
			this.barDockControlLeft.Manager = this.barManager1;
			this.barDockControlLeft.Size = new System.Drawing.Size(0, 200);
			// 
			// barDockControlRight
			// 
			this.barDockControlRight.CausesValidation = false;
			this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.barDockControlRight.Location = new System.Drawing.Point(400, 0);
			this.barDockControlRight.Manager = this.barManager1;
			this.barDockControlRight.Size = new System.Drawing.Size(0, 200);
			// 
			// barListItem1
			// 
			this.barListItem1.Id = 0;
			this.barListItem1.Name = "barListItem1";
			// 
			// barButtonItemRename
			// 
			this.barButtonItemRename.Caption = "Rename";
			this.barButtonItemRename.Id = 1;
			this.barButtonItemRename.Name = "barButtonItemRename";
			this.barButtonItemRename.ItemClick += new CYMENEX.XtraBars.ItemClickEventHandler(this.barButtonItemRename_ItemClick);
			// 
			// barButtonItemDelete
			// 
			this.barButtonItemDelete.Caption = "Delete";
			this.barButtonItemDelete.Id = 2;
			this.barButtonItemDelete.Name = "barButtonItemDelete";
			this.barButtonItemDelete.ItemClick += new CYMENEX.XtraBars.ItemClickEventHandler(this.barButtonItemDelete_ItemClick);
			// 
			// popupMenu1
			// 
			this.popupMenu1.LinksPersistInfo.AddRange(new CYMENEX.XtraBars.LinkPersistInfo[] {
            new CYMENEX.XtraBars.LinkPersistInfo(this.barButtonItemRename),
            new CYMENEX.XtraBars.LinkPersistInfo(this.barButtonItemDelete)});
			this.popupMenu1.Manager = this.barManager1;
			this.popupMenu1.Name = "popupMenu1";
			// 
			// tlSelection
			// 
			this.AllowDrop = true;
			this.Appearance.BandPanel.BackColor = System.Drawing.SystemColors.Control;
			this.Appearance.BandPanel.Options.UseBackColor = true;
			this.Columns.AddRange(new CYMENEX.XtraTreeList.Columns.TreeListColumn[] {
            this.colSelected,
            this.colName1,
            this.colCondition,
            this.colAggregated,
            this.colSortedAsc,
            this.colSortedDesc,
            this.colGroupedBy,
            this.colForeignKey,
            this.colIsMissing});
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.KeyFieldName = "Id";
			this.Location = new System.Drawing.Point(302, 41);
			this.Name = "tlSelection";
			this.OptionsBehavior.AllowRecursiveNodeChecking = true;
			this.OptionsCustomization.AllowBandMoving = false;
			this.OptionsCustomization.AllowColumnMoving = false;
			this.OptionsDragAndDrop.ExpandNodeOnDrag = false;
			this.OptionsFilter.AllowFilterEditor = false;
			this.OptionsMenu.EnableColumnMenu = false;
			this.OptionsView.CheckBoxStyle = CYMENEX.XtraTreeList.DefaultNodeCheckBoxStyle.Check;
			this.OptionsView.ShowIndicator = false;
			this.ParentFieldName = "Parent";
			this.RootValue = -1;
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/// <summary>
		/// Sets a node's check box from its record: true is Checked, false is Unchecked and null is
		/// Indeterminate. Nodes without a record are skipped.
		/// </summary>
		private class InitialStateTreeListOperation : TreeListOperation
		{
			public override void Execute(TreeListNode node) {
				var item = (SelectionItemData)node.TreeList.GetDataRecordByNode(node);
				if (item != null)
					node.CheckState = item.Selected != null ? (item.Selected.Value ? CheckState.Checked : CheckState.Unchecked) : CheckState.Indeterminate;
			}
		}
		/// <summary>
		/// The reverse of InitialStateTreeListOperation: it copies a node's check state into its
		/// record's Selected, with Indeterminate stored as null.
		/// </summary>
		private class SetBoundFieldTreeListOperation : TreeListOperation
		{
			public override void Execute(TreeListNode node) {
				var item = (SelectionItemData)node.TreeList.GetDataRecordByNode(node);
				switch (node.CheckState) {
					case CheckState.Checked:
						item.Selected = true;
						break;
					case CheckState.Unchecked:
						item.Selected = false;
						break;
					case CheckState.Indeterminate:
						item.Selected = null;
						break;
				}
			}
		}
		#endregion designer

		#endregion
	}
}
