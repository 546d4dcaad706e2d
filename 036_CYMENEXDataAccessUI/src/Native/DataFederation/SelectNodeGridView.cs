/*
 * Shows an editable grid of selected columns, each with a column, its table and an alias.
 * Initialize binds the list and the UI that hosts the expression editor. Picking a column in the
 * Name popup also fills the row's table. The Alias editor is hidden for all-columns rows, and a
 * delete button removes the focused row. The ellipsis button opens an expression editor and stores
 * its result as an expression item, adding a row if none is focused. RefreshColumnLookUp refills
 * the lookup list that the popup was given.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.XtraGrid.Columns;
using CYMENEX.XtraGrid.Views.Base;
using CYMENEX.XtraGrid.Views.Grid;
using CYMENEX.XtraGrid.Views.Grid.ViewInfo;
using CYMENEX.Data.Filtering;
using CYMENEX.DataAccess.Native.DataFederation.QueryBuilder;
using CYMENEX.DataAccess.UI.Localization;
using CYMENEX.DataAccess.UI.Native.Sql.QueryBuilder;

namespace CYMENEX.DataAccess.UI.Native.DataFederation
{
	[ToolboxItem(false)]
	public partial class SelectNodeGridView : UserControl
	{
		QueryGridItemData.List viewModel;
		IQueryBuilderUI queryBuilderUI;

		/// <summary>
		/// Used in place of a real editor where a cell must not be edited: cells of the new-item
		/// row other than Name, and Alias on all-columns rows.
		/// </summary>
		readonly RepositoryItem nullRepositoryItem = new NullRepositoryItem();
		/// <summary>
		/// The popup control gets this instance in the constructor, so RefreshColumnLookUp refills
		/// it in place instead of reassigning it.
		/// </summary>
		readonly List<ColumnLookUpDataItem> columnsLookUpDataItems = new List<ColumnLookUpDataItem>();

		public SelectNodeGridView()
		{
			InitializeComponent();
			LocalizeComponent();

			repositoryItemPopupContainerEditColumn.PopupControl = new ColumnPopupControl(columnsLookUpDataItems);
			// Added to the grid's repository so gridView1_CustomRowCellEdit can assign it to
			// cells.
			gridControlSelection.RepositoryItems.Add(nullRepositoryItem);
		}
		void LocalizeComponent()
		{
			gridCol_Column.Caption = DataAccessUILocalizer.GetString(DataAccessUIStringId.SelectNodeGridViewColumnColumnCaption);
			gridCol_Table.Caption = DataAccessUILocalizer.GetString(DataAccessUIStringId.SelectNodeGridViewColumnTableCaption);
			gridCol_Alias.Caption = DataAccessUILocalizer.GetString(DataAccessUIStringId.SelectNodeGridViewColumnAliasCaption);
		}
		public void Initialize(QueryGridItemData.List source, IQueryBuilderUI queryBuilderUI)
		{
			// Handlers below index viewModel by data source row index. A null queryBuilderUI turns
			// the ellipsis button into a no-op.
			gridControlSelection.DataSource = viewModel = source;
			this.queryBuilderUI = queryBuilderUI;
		}
		public void RefreshColumnLookUp(IEnumerable<ColumnLookUpDataItem> data)
		{
			columnsLookUpDataItems.Clear();
			columnsLookUpDataItems.AddRange(data);

			var popupControl = (ColumnPopupControl)repositoryItemPopupContainerEditColumn.PopupControl;
			// Lets the popup reread the list after its contents were replaced.
			popupControl.UpdateData();
		}
		void OnGridRemoveSelectedColumn(object sender, EventArgs e)
		{
			gridView1.DeleteRow(gridView1.FocusedRowHandle);
		}
		void OnGridSelection_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
		{
			if(e.Column == gridColumn_remove)
			{
				// Draws the delete button 2 pixels beyond each cell edge, so a 20x18 cell gets a
				// 24x22 button drawn from (X-2, Y-2). Handled stops the default painting.
				var viewInfo = ((GridCellInfo)e.Cell).ViewInfo as ButtonEditViewInfo;
				if(viewInfo != null)
				{
					var bi = new EditorButtonObjectInfoArgs(e.Cache, new EditorButton(ButtonPredefines.Delete), e.Appearance);
					bi.Bounds = new Rectangle(e.Bounds.X - 2, e.Bounds.Y - 2, e.Bounds.Width + 4, e.Bounds.Height + 4);
					viewInfo.EditorButtonPainter.DrawObject(bi);
					e.Handled = true;
				}
			}
		}
		void repositoryItemPopupContainerEditColumn_EditValueChanged(object sender, EventArgs e)
		{
			// Any value that is not a ColumnDataItem yields null, and the Table cell is left
			// unchanged.
			var table = gridView1.ActiveEditor.EditValue as ColumnDataItem?;
			if(!table.HasValue)
			{
				return;
			}
			gridView1.CloseEditor();
			gridView1.SetRowCellValue(gridView1.FocusedRowHandle, gridCol_Table, table.Value.Table);
		}
		void repositoryItemPopupContainerEditColumn_QueryPopUp(object sender, CancelEventArgs args)
		{
			var editor = (PopupContainerEdit)sender;
			var popupControl = (ColumnPopupControl)editor.Properties.PopupControl;
			// Seeds the popup with the cell's current item so it opens on the current selection.
			popupControl.Value = editor.EditValue as ColumnDataItem?;
		}
		void repositoryItemPopupContainerEditColumn_QueryResultValue(object sender, QueryResultValueEventArgs e)
		{
			var editor = (PopupContainerEdit)sender;
			var popupControl = (ColumnPopupControl)editor.Properties.PopupControl;
			var value = popupControl.Value;
			// With no item chosen in the popup, e.Value is left untouched.
			if(!value.HasValue)
			{
				return;
			}
			e.Value = value.Value;
		}
		void gridView1_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
		{
			// A negative index means the row is not in the data source, such as the new-item row
			// at the bottom.
			var dataSourceIndex = gridView1.GetDataSourceRowIndex(e.RowHandle);
			if(e.Column == gridCol_Column)
			{
				e.RepositoryItem = repositoryItemPopupContainerEditColumn;
				return;
			}
			if(dataSourceIndex < 0)
			{
				e.RepositoryItem = nullRepositoryItem;
				return;
			}
			if(e.Column == gridCol_Alias)
			{
				if(viewModel[dataSourceIndex].ColumnData.ColumnKind == ColumnDataItem.Kind.AllColumns)
				{
					e.RepositoryItem = nullRepositoryItem;
				}
			}
		}
		void repositoryItemPopupContainerEditColumn_ButtonPressed(object sender, CYMENEX.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			// Only the plain second button, whose default kind is Ellipsis, opens the expression
			// editor.
			if(e.Button.Kind != ButtonPredefines.Ellipsis)
			{
				return;
			}
			if(queryBuilderUI == null)
			{
				return;
			}
			var focusedRowDataSourceIndex = gridView1.GetFocusedDataSourceRowIndex();
			string expressionString = null;
			if(focusedRowDataSourceIndex >= 0)
			{
				ColumnDataItem item = viewModel[focusedRowDataSourceIndex].ColumnData;
				switch(item.ColumnKind)
				{
					case ColumnDataItem.Kind.Column:
						// A column item becomes a property operand on the escaped table and column
						// joined by a dot. Other kinds, such as all-columns, open the editor
						// empty.
						expressionString = new OperandProperty(QueryBuilderViewModel.Escape(item.Table) + "." + QueryBuilderViewModel.Escape(item.Column)).ToString();
						break;
					case ColumnDataItem.Kind.Expression:
						expressionString = item.Column;
						break;
				}
			}
			gridView1.CloseEditor();
			var expressionEditorEventArgs = new ExpressionEditorEventArgs(expressionString);
			queryBuilderUI.EditExpression(expressionEditorEventArgs);
			if(expressionEditorEventArgs.Ok)
			{
				// With no focused data row, a new row is added to receive the expression.
				if(focusedRowDataSourceIndex < 0)
				{
					gridView1.AddNewRow();
				}
				gridView1.SetFocusedRowCellValue(gridCol_Column, new ColumnDataItem(ColumnDataItem.Kind.Expression, null, expressionEditorEventArgs.ExpressionString));
			}
		}
	}
}
