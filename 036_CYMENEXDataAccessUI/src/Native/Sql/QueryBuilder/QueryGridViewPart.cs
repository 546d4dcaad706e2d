/*
 * Shows the query builder's selected-columns list as an editable grid: each row of the bound
 * QueryGridItemData.List holds a column or expression, its table, alias, output flag, sort type
 * and order, grouping and aggregate. Initialize builds the view, its eight columns and the shared
 * in-place editors, and it must run before the grid is used. The DataSource setter binds one list
 * both to the grid and to viewModel, and every handler indexes viewModel by data-source row index.
 * Rows can be dragged to reorder them, and column items dragged in from the diagram go to
 * BatchSelectColumns; dropTargetRowHandle holds the insertion point that Paint draws as a line.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.XtraGrid;
using CYMENEX.XtraGrid.Columns;
using CYMENEX.XtraGrid.Views.Base;
using CYMENEX.XtraGrid.Views.Grid;
using CYMENEX.XtraGrid.Views.Grid.ViewInfo;
using CYMENEX.DataAccess.Localization;
using CYMENEX.DataAccess.Native.Sql.QueryBuilder;
using CYMENEX.DataAccess.Sql;
using CYMENEX.DataAccess.UI.Localization;
using CYMENEX.Utils;
using CYMENEX.Data.Filtering;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.DataAccess.UI.Native.Sql.QueryBuilder {
	/// <summary>
	/// Hidden from the toolbox; it is built in code through the constructors and Initialize.
	/// </summary>
	[ToolboxItem(false)]
	public class QueryGridViewPart : GridControl, IQueryGridViewPart {
		readonly IContainer owner;
		/// <summary>
		/// Items offered by the column popup; the same list instance is given to the popup control
		/// in the constructor and is refilled in place by RefreshColumnLookUp.
		/// </summary>
		readonly List<ColumnLookUpDataItem> columnsLookUpDataItems;
		/// <summary>
		/// Optional display-name mappers; in light mode they also rewrite the Table and Column cell
		/// text of every non-null value.
		/// </summary>
		readonly Func<string, string> getTableDisplayNameFunc;
		readonly Func<string, string, string> getColumnDisplayNameFunc;
		/// <summary>
		/// In light mode the Alias column is hidden, and the second button of the column editor
		/// shows only on expression rows.
		/// </summary>
		readonly bool light;
		readonly Action<string> showErrorAction;
		/// <summary>
		/// The same list the grid is bound to, so a data-source row index from the view can be used
		/// directly as an index into it.
		/// </summary>
		protected QueryGridItemData.List viewModel;
		protected GridView gridViewQuery;
		protected RepositoryItemCheckEdit repositoryItemCheckEditQuery;
		protected RepositoryItemLookUpEdit repositoryItemLookUpEditSortingType;
		protected RepositoryItemSpinEdit repositoryItemSpinEditSortOrder;
		protected RepositoryItemComboBox repositoryItemComboBoxAggregateEdit;
		protected RepositoryItemPopupContainerEdit repositoryItemPopupContainerEditColumn;
		protected RepositoryItemComboBox repositoryItemComboBoxAsteriskAggregate;
		protected GridColumn colColumn;
		protected GridColumn colTable;
		protected GridColumn colAlias;
		protected GridColumn colOutput;
		protected GridColumn colSortingType;
		protected GridColumn colSortOrder;
		protected GridColumn colGroupBy;
		protected GridColumn colAggregate;
		/// <summary>
		/// Hit info of a left-button press on a data row, with no modifier keys held; a later mouse
		/// move that leaves the drag rectangle starts a row drag from it.
		/// </summary>
		GridHitInfo downHitInfo;
		readonly AutoScrollHelper autoScrollHelper;

		/// <summary>
		/// Chains to the full constructor with no display-name mappers and light mode off.
		/// </summary>
		public QueryGridViewPart(IContainer owner, bool restricted, Action<string> showErrorAction)
#pragma warning disable HeuristicUnreachableCode
			: this(owner, restricted, showErrorAction, null, null, false) { }
#pragma warning restore HeuristicUnreachableCode

		/// <summary>
		/// Assigned by CustomRowCellEdit to cells that must not get their normal editor, such as
		/// sort cells of a view row or non-column cells of the new-item row.
		/// </summary>
		readonly RepositoryItem nullRepositoryItem = new NullRepositoryItem();

		/// <summary>
		/// Only creates the view, columns and editors and wires the column popup; layout, captions
		/// and grid event handlers are set later in Initialize.
		/// </summary>
		public QueryGridViewPart(IContainer owner, bool restricted, Action<string> showErrorAction, Func<string, string> getTableDisplayNameFunc, Func<string, string, string> getColumnDisplayNameFunc, bool light) {
			this.light = light;
			this.owner = owner;
			gridViewQuery = new GridView();
			colColumn = new GridColumn();
			colTable = new GridColumn();
			colAlias = new GridColumn();
			colOutput = new GridColumn();
			colSortingType = new GridColumn();
			colSortOrder = new GridColumn();
			colGroupBy = new GridColumn();
			colAggregate = new GridColumn();
			repositoryItemCheckEditQuery = new RepositoryItemCheckEdit();
			repositoryItemLookUpEditSortingType = new RepositoryItemLookUpEdit();
			repositoryItemSpinEditSortOrder = new RepositoryItemSpinEdit();
			repositoryItemComboBoxAggregateEdit = new RepositoryItemComboBox();
			repositoryItemPopupContainerEditColumn = new RepositoryItemPopupContainerEdit();
			repositoryItemComboBoxAsteriskAggregate = new RepositoryItemComboBox();
			this.getTableDisplayNameFunc = getTableDisplayNameFunc;
			this.getColumnDisplayNameFunc = getColumnDisplayNameFunc;
			this.showErrorAction = showErrorAction;
			autoScrollHelper = new AutoScrollHelper(this, gridViewQuery);

			// The lookup shows the Name column; Value is listed but not visible, and it is the
			// member written back to the cell.
			repositoryItemLookUpEditSortingType.Columns.AddRange(new LookUpColumnInfo[] {
				new LookUpColumnInfo("Name", "Name"),
				new LookUpColumnInfo("Value", "Value", 20, FormatType.None, "", false, HorzAlignment.Default),
			});
			// Three choices; a null direction stands for unordered, so the SortingType cell can
			// hold null.
			repositoryItemLookUpEditSortingType.DataSource = new[] {
				new { Name = DataAccessUILocalizer.GetString(DataAccessUIStringId.SoriterUnordered), Value = (ListSortDirection?)null },
				new { Name = DataAccessUILocalizer.GetString(DataAccessUIStringId.SoriterAscendring), Value = (ListSortDirection?)ListSortDirection.Ascending },
				new { Name = DataAccessUILocalizer.GetString(DataAccessUIStringId.SoriterDescending), Value = (ListSortDirection?)ListSortDirection.Descending },
			};
			// The general aggregate editor offers every AggregationType value.
			repositoryItemComboBoxAggregateEdit.Items.AddRange(Enum.GetValues(typeof(AggregationType)));
			// Rows that select all columns of a view get this narrower list, with only None and
			// Count.
			repositoryItemComboBoxAsteriskAggregate.Items.AddRange(new[] { AggregationType.None, AggregationType.Count });
			columnsLookUpDataItems = new List<ColumnLookUpDataItem>();
			var columnPopupControl = new ColumnPopupControl(columnsLookUpDataItems);
			repositoryItemPopupContainerEditColumn.PopupControl = columnPopupControl;
			repositoryItemPopupContainerEditColumn.QueryPopUp += repositoryItemPopupContainerEditColumn_QueryPopUp;
			repositoryItemPopupContainerEditColumn.QueryResultValue += repositoryItemPopupContainerEditColumn_QueryResultValue;
		}
		public Control AsControl { get { return this; } }
		#region ISupportInitialize Members

		/// <summary>
		/// Opens batch initialization on the grid and on each child component so their settings
		/// apply together at the matching EndInit.
		/// </summary>
		public override void BeginInit() {
			base.BeginInit();
			((ISupportInitialize)(gridViewQuery)).BeginInit();
			((ISupportInitialize)(repositoryItemCheckEditQuery)).BeginInit();
			((ISupportInitialize)(repositoryItemLookUpEditSortingType)).BeginInit();
			((ISupportInitialize)(repositoryItemSpinEditSortOrder)).BeginInit();
			((ISupportInitialize)(repositoryItemComboBoxAggregateEdit)).BeginInit();
			((ISupportInitialize)(repositoryItemPopupContainerEditColumn)).BeginInit();
			((ISupportInitialize)(repositoryItemComboBoxAsteriskAggregate)).BeginInit();
		}
		/// <summary>
		/// Attaches editors and the view to this grid, hooks drag, paint, key and mouse handlers,
		/// and sets every column's field, caption, width and position.
		/// </summary>
		public virtual void Initialize() {
			// Needed so diagram columns and grid rows can be dropped here.
			AllowDrop = true;
			MainView = gridViewQuery;
			Name = "gridControlQuery";
			RepositoryItems.AddRange(new RepositoryItem[] {
											repositoryItemCheckEditQuery,
											repositoryItemLookUpEditSortingType,
											repositoryItemSpinEditSortOrder,
											repositoryItemComboBoxAggregateEdit,
											repositoryItemPopupContainerEditColumn,
											repositoryItemComboBoxAsteriskAggregate,
											nullRepositoryItem
										});
			ViewCollection.AddRange(new BaseView[] {
									   gridViewQuery
								   });
			DragDrop += gridControlQuery_DragDrop;
			DragOver += gridControlQuery_DragOver;
			DragLeave += gridControlQuery_DragLeave;
			Paint += gridControlQuery_Paint;
			// 
			// gridViewQuery
			// 
			gridViewQuery.Columns.AddRange(new GridColumn[] {
																colColumn,
																colTable,
																colAlias,
																colOutput,
																colSortingType,
																colSortOrder,
																colGroupBy,
																colAggregate
															});
			gridViewQuery.GridControl = this;
			gridViewQuery.Name = "gridViewQuery";
			gridViewQuery.OptionsCustomization.AllowColumnMoving = false;
			gridViewQuery.OptionsCustomization.AllowSort = false;
			gridViewQuery.OptionsMenu.EnableColumnMenu = false;
			// Adds the new-item row at the bottom; its handle maps to a negative data-source
			// index, which CustomRowCellEdit, KeyUp and ButtonPressed test for.
			gridViewQuery.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
			gridViewQuery.OptionsView.ShowGroupPanel = false;
			gridViewQuery.CustomRowCellEdit += gridViewQuery_CustomRowCellEdit;
			gridViewQuery.CustomColumnDisplayText += gridViewQuery_CustomColumnDisplayText;
			gridViewQuery.KeyUp += gridViewQuery_KeyUp;
			gridViewQuery.MouseDown += gridViewQuery_MouseDown;
			gridViewQuery.MouseMove += gridViewQuery_MouseMove;
			// 
			// colColumn
			// 
			colColumn.Caption = DataAccessUILocalizer.GetString(DataAccessUIStringId.Column);
			colColumn.FieldName = "ColumnData";
			colColumn.Name = "colColumn";
			colColumn.Visible = true;
			colColumn.VisibleIndex = 0;
			colColumn.Width = 190;
			// 
			// colTable
			// 
			colTable.Caption = DataAccessUILocalizer.GetString(DataAccessUIStringId.Table);
			colTable.FieldName = "Table";
			colTable.Name = "colTable";
			colTable.OptionsColumn.AllowEdit = false;
			colTable.OptionsEditForm.Visible = DefaultBoolean.False;
			colTable.Visible = true;
			colTable.VisibleIndex = 1;
			colTable.Width = 190;
			// 
			// colAlias
			// 
			colAlias.Caption = DataAccessUILocalizer.GetString(DataAccessUIStringId.Alias);
			colAlias.FieldName = "Alias";
			colAlias.Name = "colAlias";
			colAlias.Visible = true;
			colAlias.VisibleIndex = 2;
			colAlias.Width = 190;
			// 
			// colOutput
			// 
			colOutput.Caption = DataAccessUILocalizer.GetString(DataAccessUIStringId.Output);
			colOutput.ColumnEdit = repositoryItemCheckEditQuery;
			colOutput.FieldName = "Output";
			colOutput.Name = "colOutput";
			colOutput.Visible = true;
			colOutput.VisibleIndex = 3;
			colOutput.Width = 70;
			// 
			// colSortingType
			// 
			colSortingType.Caption = DataAccessUILocalizer.GetString(DataAccessUIStringId.SortingType);
			colSortingType.ColumnEdit = repositoryItemLookUpEditSortingType;
			colSortingType.FieldName = "SortingType";
			colSortingType.Name = "colSortingType";
			colSortingType.Visible = true;
			colSortingType.VisibleIndex = 4;
			colSortingType.Width = 95;
			// 
			// colSortOrder
			// 
			colSortOrder.Caption = DataAccessUILocalizer.GetString(DataAccessUIStringId.SortOrder);
			colSortOrder.ColumnEdit = repositoryItemSpinEditSortOrder;
			colSortOrder.FieldName = "SortOrder";
			colSortOrder.Name = "colSortOrder";
			colSortOrder.Visible = true;
			colSortOrder.VisibleIndex = 5;
			colSortOrder.Width = 70;
			// 
			// colGroupBy
			// 
			colGroupBy.Caption = DataAccessUILocalizer.GetString(DataAccessUIStringId.GroupBy);
			colGroupBy.ColumnEdit = repositoryItemCheckEditQuery;
			colGroupBy.FieldName = "GroupBy";
			colGroupBy.Name = "colGroupBy";
			colGroupBy.Visible = true;
			colGroupBy.VisibleIndex = 6;
			colGroupBy.Width = 70;
			// 
			// colAggregate
			// 
			colAggregate.AppearanceCell.Options.UseTextOptions = true;
			colAggregate.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Near;
			colAggregate.Caption = DataAccessUILocalizer.GetString(DataAccessUIStringId.Aggregate);
			colAggregate.ColumnEdit = repositoryItemComboBoxAggregateEdit;
			colAggregate.FieldName = "Aggregate";
			colAggregate.Name = "colAggregate";
			colAggregate.Visible = true;
			colAggregate.VisibleIndex = 7;
			colAggregate.Width = 95;
			// 
			// repositoryItemCheckEditQuery
			// 
			repositoryItemCheckEditQuery.AutoHeight = false;
			repositoryItemCheckEditQuery.Name = "repositoryItemCheckEditQuery";
			repositoryItemCheckEditQuery.CheckedChanged += repositoryItemCheckEditQuery_CheckedChanged;
			// 
			// repositoryItemLookUpEditSortingType
			// 
			repositoryItemLookUpEditSortingType.AutoHeight = false;
			repositoryItemLookUpEditSortingType.Buttons.AddRange(new EditorButton[] {
																						new EditorButton(ButtonPredefines.Combo)
																					});
			repositoryItemLookUpEditSortingType.DisplayMember = "Name";
			repositoryItemLookUpEditSortingType.Name = "repositoryItemLookUpEditSortingType";
			repositoryItemLookUpEditSortingType.NullText = "";
			repositoryItemLookUpEditSortingType.ShowFooter = false;
			repositoryItemLookUpEditSortingType.ShowHeader = false;
			repositoryItemLookUpEditSortingType.ShowLines = false;
			repositoryItemLookUpEditSortingType.ValueMember = "Value";
			repositoryItemLookUpEditSortingType.Closed += repositoryItemLookUpEditSortingType_Closed;
			// 
			// repositoryItemSpinEditSortOrder
			// 
			repositoryItemSpinEditSortOrder.AutoHeight = false;
			repositoryItemSpinEditSortOrder.Buttons.AddRange(new EditorButton[] {
																					new EditorButton(ButtonPredefines.Combo)
																				});
			repositoryItemSpinEditSortOrder.EditFormat.FormatType = FormatType.Numeric;
			repositoryItemSpinEditSortOrder.IsFloatValue = false;
			repositoryItemSpinEditSortOrder.Mask.EditMask = "N00";
			// MinValue and MaxValue both start at 1; the Enter handler raises MaxValue to the
			// count of rows that already have a sort order.
			repositoryItemSpinEditSortOrder.MaxValue = new decimal(new[] { 1, 0, 0, 0 });
			repositoryItemSpinEditSortOrder.MinValue = new decimal(new[] { 1, 0, 0, 0 });
			repositoryItemSpinEditSortOrder.Name = "repositoryItemSpinEditSortOrder";
			repositoryItemSpinEditSortOrder.EditValueChanged += repositoryItemSpinEditSortOrder_EditValueChanged;
			repositoryItemSpinEditSortOrder.Enter += repositoryItemSpinEditSortOrder_Enter;
			// 
			// repositoryItemComboBoxAggregateEdit
			// 
			repositoryItemComboBoxAggregateEdit.AutoHeight = false;
			repositoryItemComboBoxAggregateEdit.Buttons.AddRange(new EditorButton[] {
																						new EditorButton(ButtonPredefines.Combo)
																					});
			repositoryItemComboBoxAggregateEdit.Name = "repositoryItemComboBoxAggregateEdit";
			// Values can only be picked from the list, not typed.
			repositoryItemComboBoxAggregateEdit.TextEditStyle = TextEditStyles.DisableTextEditor;
			repositoryItemComboBoxAggregateEdit.EditValueChanged += repositoryItemComboBoxAggregateEdit_EditValueChanged;
			// 
			// repositoryItemPopupContainerEditColumn
			// 
			repositoryItemPopupContainerEditColumn.AutoHeight = false;
			repositoryItemPopupContainerEditColumn.Buttons.AddRange(new EditorButton[] {
																							new EditorButton(ButtonPredefines.Combo),
																							new EditorButton()
																						});
			repositoryItemPopupContainerEditColumn.Name = "repositoryItemPopupContainerEditColumn";
			// The popup opens on double-click; a single click only activates the editor.
			repositoryItemPopupContainerEditColumn.ShowDropDown = ShowDropDown.DoubleClick;
			repositoryItemPopupContainerEditColumn.ButtonPressed += repositoryItemPopupContainerEditColumn_ButtonPressed;
			repositoryItemPopupContainerEditColumn.EditValueChanged += repositoryItemPopupContainerEditColumn_EditValueChanged;
			// 
			// repositoryItemComboBoxAsteriskAggregate
			// 
			repositoryItemComboBoxAsteriskAggregate.AutoHeight = false;
			repositoryItemComboBoxAsteriskAggregate.Buttons.AddRange(new EditorButton[] {
																							new EditorButton(ButtonPredefines.Combo)
																						});
			repositoryItemComboBoxAsteriskAggregate.Name = "repositoryItemComboBoxAsteriskAggregate";
			// Applied last so the light setting overrides the Visible flag set above.
			if(light) {
				colAlias.Visible = false;
			}
		}
		/// <summary>
		/// Closes the batch opened by BeginInit, in the same order.
		/// </summary>
		public override void EndInit() {
			base.EndInit();
			((ISupportInitialize)(gridViewQuery)).EndInit();
			((ISupportInitialize)(repositoryItemCheckEditQuery)).EndInit();
			((ISupportInitialize)(repositoryItemLookUpEditSortingType)).EndInit();
			((ISupportInitialize)(repositoryItemSpinEditSortOrder)).EndInit();
			((ISupportInitialize)(repositoryItemComboBoxAggregateEdit)).EndInit();
			((ISupportInitialize)(repositoryItemPopupContainerEditColumn)).EndInit();
			((ISupportInitialize)(repositoryItemComboBoxAsteriskAggregate)).EndInit();
		}
		#endregion

		public event EventHandler<ExpressionEditorEventArgs> EditExpression;

		/// <summary>
		/// Both fields have to hold the same list: the grid displays it, while the handlers read
		/// and change it through viewModel.
		/// </summary>
		QueryGridItemData.List IQueryGridViewPart.DataSource {
			get { return viewModel; }
			set {
				viewModel = value;
				DataSource = value;
			}
		}

		/// <summary>
		/// Clears and refills the shared list rather than replacing it, then asks the popup control
		/// to rebuild from it.
		/// </summary>
		public void RefreshColumnLookUp(IEnumerable<ColumnLookUpDataItem> data) {
			columnsLookUpDataItems.Clear();
			columnsLookUpDataItems.AddRange(data);
			((ColumnPopupControl)repositoryItemPopupContainerEditColumn.PopupControl).UpdateData();
		}

		/// <summary>
		/// -1 means no drop target. The setter invalidates only when the value changes, so repeated
		/// DragOver events at the same spot do not repaint.
		/// </summary>
		int DropTargetRowHandle {
			get { return dropTargetRowHandle; }
			set {
				if(value == dropTargetRowHandle) return;
				dropTargetRowHandle = value;
				Invalidate();
			}
		}

		void gridViewQuery_MouseDown(object sender, MouseEventArgs e) {
			downHitInfo = null;
			// Any modifier key or a non-left button cancels the pending drag.
			if(ModifierKeys != Keys.None || e.Button != MouseButtons.Left) return;
			GridHitInfo hitInfo = gridViewQuery.CalcHitInfo(e.X, e.Y);
			// Only data rows, with non-negative handles, can start a drag.
			if(hitInfo.RowHandle >= 0)
				downHitInfo = hitInfo;
		}

		void gridViewQuery_MouseMove(object sender, MouseEventArgs e) {
			if(downHitInfo == null) return;
			if(e.Button != MouseButtons.Left) return;
			// The drag rectangle is centred on the press point; for example, with a 4×4 drag size
			// the pointer must move more than 2 pixels from it before the drag begins.
			Size dragSize = SystemInformation.DragSize;
			Rectangle dragRect = new Rectangle(new Point(downHitInfo.HitPoint.X - dragSize.Width / 2,
				downHitInfo.HitPoint.Y - dragSize.Height / 2), dragSize);
			if(dragRect.Contains(new Point(e.X, e.Y))) return;
			// The dragged payload is the row's QueryGridItemData itself, which DragDrop later
			// moves in the list.
			QueryGridItemData data = viewModel[gridViewQuery.GetDataSourceRowIndex(downHitInfo.RowHandle)];
			DoDragDrop(data, DragDropEffects.Move);
			downHitInfo = null;
			// Marks the mouse event handled so the view does not also act on this move after the
			// drag.
			DXMouseEventArgs.GetMouseArgs(e).Handled = true;
		}

		public event EventHandler<BatchAddColumnsEventArgs> BatchSelectColumns;

		void gridControlQuery_DragOver(object sender, DragEventArgs e) {
			// Accepts only a dragged grid row or a list of diagram columns; anything else is
			// refused and the drop marker is removed.
			if(!e.Data.GetDataPresent(typeof(QueryGridItemData)) && !e.Data.GetDataPresent(typeof(List<TableColumnBaseDiagramItem>))) {
				e.Effect = DragDropEffects.None;
				DropTargetRowHandle = -1;
				return;
			}
			HighlightDragOver(e.X, e.Y);
			e.Effect = DragDropEffects.Move;
		}

		/// <summary>
		/// Scrolls the grid when the pointer is near an edge, then moves the drop marker to the row
		/// under the pointer.
		/// </summary>
		public void HighlightDragOver(int x, int y) {
			autoScrollHelper.ScrollIfNeeded();
			DropTargetRowHandle = CalculateRowPosition(x, y);
		}

		public int CalculateRowPosition(int x, int y) {
			// The point tested is shifted down by half the height of the first visible row. With
			// 20-pixel rows, a pointer 15 pixels into row 0 is tested 10 pixels lower, lands in
			// row 1, and the marker goes above row 1, so the lower half of a row means "after it".
			int halfRowHeight = ((GridViewInfo)gridViewQuery.GetViewInfo()).RowsInfo.First().Bounds.Height;
			GridHitInfo hitInfo = gridViewQuery.CalcHitInfo(PointToClient(new Point(x, y + halfRowHeight / 2)));
			// Over the column headers the drop goes before the first visible row.
			if(hitInfo.InColumnPanel) {
				return ((GridViewInfo)gridViewQuery.GetViewInfo()).RowsInfo.First().RowHandle;
			}
			if(hitInfo.HitTest == GridHitTest.EmptyRow || hitInfo.RowHandle < 0) {
				// Below the last row, or over a non-data row, the target is DataRowCount, meaning
				// "append at the end".
				return gridViewQuery.DataRowCount;
			}
			return hitInfo.RowHandle;
		}

		void gridControlQuery_DragDrop(object sender, DragEventArgs e) {
			// A drop from the diagram does not change the list here; it is turned into column
			// items and passed to BatchSelectColumns with the drop position.
			if(e.Data.GetDataPresent(typeof(List<TableColumnBaseDiagramItem>))) {
				RowPosEventArgs rowPosArgs = new RowPosEventArgs(e.X, e.Y);
				if(BatchSelectColumns != null) {
					List<ColumnDataItem> columns = new List<ColumnDataItem>();
					foreach(var column in (List<TableColumnBaseDiagramItem>)e.Data.GetData(typeof(List<TableColumnBaseDiagramItem>))) {
						string columnName = null;
						var tableColumn = column as TableColumnDiagramItem;
						if(tableColumn != null) {
							columnName = tableColumn.ColumnName;
						}
						// A diagram item that is not a table column has no column name and becomes
						// a View item, which selects all of that table's columns.
						ColumnDataItem.Kind columnKind = columnName != null ? ColumnDataItem.Kind.TableColumn : ColumnDataItem.Kind.View;
						ColumnDataItem data = new ColumnDataItem(columnKind, column.TableItem.TableName, columnName);
						columns.Add(data);
					}
					BatchSelectColumns(this, new BatchAddColumnsEventArgs(rowPosArgs.Pos, columns));
				}
				ClearHighlighting();
				return;
			}
			// A target past the last data row appends at the end of the list; any other target is
			// turned from a row handle into a list index.
			int destination = DropTargetRowHandle < gridViewQuery.DataRowCount
				? gridViewQuery.GetDataSourceRowIndex(DropTargetRowHandle)
				: viewModel.Count;
			QueryGridItemData data2 = (QueryGridItemData)e.Data.GetData(typeof(QueryGridItemData));
			// The list does the move itself, and the moved item is then found again by value to
			// refocus its new row.
			viewModel.MoveTo(data2, destination);
			ClearHighlighting();
			gridViewQuery.FocusedRowHandle = gridViewQuery.FindRow(data2);
		}

		void gridControlQuery_DragLeave(object sender, EventArgs e) {
			ClearHighlighting();
		}

		public void ClearHighlighting() {
			DropTargetRowHandle = -1;
		}

		/// <summary>
		/// Draws the drop marker: a line at the top edge of the target row, or at the bottom edge
		/// of the last row when the target is DataRowCount.
		/// </summary>
		void gridControlQuery_Paint(object sender, PaintEventArgs e) {
			if(DropTargetRowHandle < 0) return;
			bool drawBelow = DropTargetRowHandle == gridViewQuery.DataRowCount;
			// In the append case there is no row at the target handle, so the last row is used and
			// the line is drawn below it.
			GridRowInfo row = ((GridViewInfo)gridViewQuery.GetViewInfo()).GetGridRowInfo(drawBelow ? DropTargetRowHandle - 1 : DropTargetRowHandle);
			if(row == null) return;
			Point p1, p2;
			if(drawBelow) {
				p1 = new Point(row.Bounds.Left, row.Bounds.Bottom - 1);
				p2 = new Point(row.Bounds.Right, row.Bounds.Bottom - 1);
			}
			else {
				p1 = new Point(row.Bounds.Left, row.Bounds.Top - 1);
				p2 = new Point(row.Bounds.Right, row.Bounds.Top - 1);
			}
			using(GraphicsCache graphicsCache = new GraphicsCache(e)) {
				DrawLine(graphicsCache, p1, p2);
			}
		}

		/// <summary>
		/// Draws a line two pixels thick between the points, with a short vertical tick at each end
		/// above and below it.
		/// </summary>
		static void DrawLine(GraphicsCache graphicsCache, Point p1, Point p2) {
			Pen pen = graphicsCache.GetPen(Color.FromArgb(0, 182, 249));
			int arrowSize = 2;
			graphicsCache.DrawLine(pen, new Point(p1.X + 1, p1.Y), new Point(p2.X - 2, p2.Y));
			graphicsCache.DrawLine(pen, new Point(p1.X + 1, p1.Y + 1), new Point(p2.X - 2, p2.Y + 1));
			graphicsCache.DrawLine(pen, new Point(p1.X, p1.Y - arrowSize), new Point(p1.X, p1.Y - 1));
			graphicsCache.DrawLine(pen, new Point(p1.X, p1.Y + arrowSize + 1), new Point(p1.X, p1.Y + 2));
			graphicsCache.DrawLine(pen, new Point(p2.X - 1, p2.Y - arrowSize), new Point(p2.X - 1, p2.Y - 1));
			graphicsCache.DrawLine(pen, new Point(p2.X - 1, p2.Y + arrowSize + 1), new Point(p2.X - 1, p2.Y + 2));
		}

		/// <summary>
		/// Changes only the shown text, never the stored values.
		/// </summary>
		void gridViewQuery_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e) {
			if(e.Column == colAggregate && e.Value != null) {
				// An aggregate of None is shown as an empty cell.
				if((e.Value as AggregationType?) == AggregationType.None) {
					e.DisplayText = string.Empty;
				}
			}
			if(e.Column == colColumn) {
				ColumnDataItem? value = e.Value as ColumnDataItem?;
				if(value != null) {
					// A View row shows the localized "All" text, passed through the column
					// display-name mapper with a null table when one is set.
					if(value.Value.ColumnKind == ColumnDataItem.Kind.View) {
						string allText = DataAccessLocalizer.GetString(DataAccessStringId.All);
						e.DisplayText = getColumnDisplayNameFunc != null ? getColumnDisplayNameFunc(null, allText) : allText;
					}
				}
			}
			else if(e.Column == colTable) {
				// A null table is shown as the localized "View" text.
				if(e.Value == null) {
					string viewText = DataAccessLocalizer.GetString(DataAccessStringId.View);
					e.DisplayText = getTableDisplayNameFunc != null ? getTableDisplayNameFunc(viewText) : viewText;
				}
			}
			// Runs after the branches above, so in light mode any non-null Table or Column value
			// gets its text from the mappers instead.
			if(light && e.Value != null) {
				if(e.Column == colTable) {
					e.DisplayText = getTableDisplayNameFunc(e.Value.ToString());
				}
				if(e.Column == colColumn && e.ListSourceRowIndex >= 0) {
					e.DisplayText = getColumnDisplayNameFunc(viewModel[e.ListSourceRowIndex].Table, e.Value.ToString());
				}
			}
		}

		/// <summary>
		/// Picks each cell's editor from the row's kind; cells given nullRepositoryItem lose their
		/// normal editor.
		/// </summary>
		void gridViewQuery_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e) {
			int rowIndex = gridViewQuery.GetDataSourceRowIndex(e.RowHandle);
			// A negative index is the new-item row: only its Column cell is editable, so a new row
			// always starts by choosing a column or expression.
			if(rowIndex < 0) {
				if(light) {
					repositoryItemPopupContainerEditColumn.Buttons[1].Visible = false;
				}
				e.RepositoryItem = e.Column == colColumn ? repositoryItemPopupContainerEditColumn : nullRepositoryItem;
				return;
			}
			QueryGridItemData data = viewModel[rowIndex];
			var columnData = data.ColumnData;
			if(e.Column == colColumn) {
				if(light) {
					// In light mode the second button is shown only for expression rows.
					repositoryItemPopupContainerEditColumn.Buttons[1].Visible = columnData.ColumnKind == ColumnDataItem.Kind.Expression;
				}
				e.RepositoryItem = repositoryItemPopupContainerEditColumn;
			}
			else if(e.Column == colSortOrder && e.CellValue == null) {
				e.RepositoryItem = nullRepositoryItem;
			}
			else if(columnData.ColumnKind == ColumnDataItem.Kind.View) {
				if(e.Column == colAlias) {
					if(data.Aggregate != AggregationType.Count) {
						e.RepositoryItem = nullRepositoryItem;
					}
				}
				else if(e.Column == colSortingType || e.Column == colSortOrder || e.Column == colGroupBy) {
					e.RepositoryItem = nullRepositoryItem;
				}
				else if(e.Column == colAggregate) {
					// A View row with no table gets the None/Count list; one with a table gets no
					// aggregate editor.
					e.RepositoryItem = columnData.Table == null ? repositoryItemComboBoxAsteriskAggregate : nullRepositoryItem;
				}
			}
		}

		/// <summary>
		/// Delete removes the focused data row from the list; the new-item row has a negative index
		/// and is left alone.
		/// </summary>
		void gridViewQuery_KeyUp(object sender, KeyEventArgs e) {
			if(e.KeyCode == Keys.Delete) {
				int rowIndex = gridViewQuery.GetDataSourceRowIndex(gridViewQuery.FocusedRowHandle);
				if(rowIndex < 0) return;
				viewModel.RemoveAt(rowIndex);
			}
		}

		/// <summary>
		/// Each of these editor handlers posts the value at once, so the list changes as the user
		/// clicks instead of when the cell is left.
		/// </summary>
		void repositoryItemCheckEditQuery_CheckedChanged(object sender, EventArgs e) {
			gridViewQuery.PostEditor();
		}

		void repositoryItemLookUpEditSortingType_Closed(object sender, ClosedEventArgs e) {
			gridViewQuery.PostEditor();
		}

		void repositoryItemSpinEditSortOrder_EditValueChanged(object sender, EventArgs e) {
			gridViewQuery.PostEditor();
		}

		void repositoryItemSpinEditSortOrder_Enter(object sender, EventArgs e) {
			// Limits the spinner to the number of sorted rows; with three rows sorted, the allowed
			// order runs from 1 to 3.
			repositoryItemSpinEditSortOrder.MaxValue = viewModel.Count(data => data.SortOrder != null);
		}

		void repositoryItemComboBoxAggregateEdit_EditValueChanged(object sender, EventArgs e) {
			gridViewQuery.PostEditor();
		}
		/// <summary>
		/// Only the ellipsis button acts, and only when someone handles EditExpression.
		/// </summary>
		void repositoryItemPopupContainerEditColumn_ButtonPressed(object sender, ButtonPressedEventArgs e) {
			if(e.Button.Kind != ButtonPredefines.Ellipsis) return;
			if(EditExpression == null) return;
			int rowIndex = gridViewQuery.GetFocusedDataSourceRowIndex();
			string columnName = null;
			if(rowIndex >= 0) {
				ColumnDataItem columnData = viewModel[rowIndex].ColumnData;
				// The editor opens with the current column as an escaped "table.column" operand,
				// or with the current expression text; View rows and the new-item row start with
				// no text.
				switch(columnData.ColumnKind) {
					case ColumnDataItem.Kind.TableColumn:
						columnName = new OperandProperty(QueryBuilderViewModel.Escape(columnData.Table) +
															"." + QueryBuilderViewModel.Escape(columnData.Column)).ToString();
						break;
					case ColumnDataItem.Kind.Expression:
						columnName = columnData.Column;
						break;
				}
			}
			// The in-place editor is closed before the dialog opens, so the new value set below is
			// not overwritten by the editor's own value.
			gridViewQuery.CloseEditor();
			ExpressionEditorEventArgs args = new ExpressionEditorEventArgs(columnName);
			EditExpression(this, args);
			if(args.Ok) {
				// With no data row focused, a row is added first so the expression has a row to go
				// into.
				if(rowIndex < 0) {
					gridViewQuery.AddNewRow();
				}
				// An accepted expression is stored as an Expression item with no table.
				gridViewQuery.SetFocusedRowCellValue(colColumn, new ColumnDataItem(ColumnDataItem.Kind.Expression, null, args.ExpressionString));
			}
		}
		/// <summary>
		/// When a column is chosen, its table is copied into the Table cell of the same row; the
		/// editor is closed first so the chosen value is committed.
		/// </summary>
		void repositoryItemPopupContainerEditColumn_EditValueChanged(object sender, EventArgs e) {
			ColumnDataItem? item = gridViewQuery.ActiveEditor.EditValue as ColumnDataItem?;
			if(item == null) return;
			gridViewQuery.CloseEditor();
			gridViewQuery.SetRowCellValue(gridViewQuery.FocusedRowHandle, colTable, item.Value.Table);
		}
		/// <summary>
		/// Seeds the popup with the cell's current value so it opens on that selection.
		/// </summary>
		void repositoryItemPopupContainerEditColumn_QueryPopUp(object sender, CancelEventArgs args) {
			var editor = (PopupContainerEdit)sender;
			((ColumnPopupControl)editor.Properties.PopupControl).Value = editor.EditValue as ColumnDataItem?;
		}
		/// <summary>
		/// Returns the popup's selection as the new cell value; with no selection the cell keeps
		/// its value.
		/// </summary>
		void repositoryItemPopupContainerEditColumn_QueryResultValue(object sender, QueryResultValueEventArgs e) {
			ColumnDataItem? value = ((ColumnPopupControl)((PopupContainerEdit)sender).Properties.PopupControl).Value;
			if(value == null) return;
			// When SqlNotSupported is set, only plain table columns are accepted; other kinds show
			// the joins error and leave the value unchanged.
			if(SqlNotSupported) {
				if(value.Value.ColumnKind != ColumnDataItem.Kind.TableColumn) {
					showErrorAction.Invoke(DataAccessLocalizer.GetString(DataAccessStringId.JoinsError));
					return;
				}
			}
			e.Value = value.Value;
		}

		public bool SqlNotSupported { get; set; }


		bool IQueryGridViewPart.Enabled {
			get {
				return Enabled;
			}
			set {
				Enabled = value;
			}
		}

		/// <summary>
		/// Starts at -1, so no drop marker is drawn until a drag comes over the grid.
		/// </summary>
		int dropTargetRowHandle = -1;
	}
}
