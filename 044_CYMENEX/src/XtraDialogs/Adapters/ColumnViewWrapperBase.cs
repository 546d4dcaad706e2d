/*
 * Adapts a grid column view to the list adapter. It builds columns from an IColumnInfo provider
 * and answers unbound cell values, custom sorting and row filtering by raising query events. Focus
 * and selection changes go to a controller chosen by MultiSelect. It also runs in-place renaming:
 * ProcessRename opens an editor on the rename column, edits record the typed text, and closing the
 * editor raises ItemRenamed only if a cell value actually changed. It draws an empty-area message,
 * or a loading message while a data source calculation is in progress.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.XtraGrid;
using CYMENEX.XtraGrid.Columns;
using CYMENEX.XtraGrid.Views.Base;
using CYMENEX.Dialogs.Core;
using CYMENEX.Dialogs.Core.Localization;
using CYMENEX.Dialogs.Core.View;
using CYMENEX.Utils;
using CYMENEX.XtraDialogs.Adapters;
using CYMENEX.XtraDialogs.Base.Controls;

namespace CYMENEX.XtraDialogs.Adapters {
	using System.Linq;
	using Data;

	public abstract class ColumnViewWrapperBase<TView> : BaseViewWrapper<TView>, IFocusAndSelectionControllerClient<int> where TView : ColumnView {
		readonly RepositoryItemTextEdit renameRepositoryItem;
		/// <summary>
		/// Built in the constructor from the abstract GetIncrementalSearchViewTraits, so that
		/// override runs before the derived class's constructor body has executed.
		/// </summary>
		readonly IncrementalSearchBehavior<TView, KeyPressEventHandler> incrementalSearchBehavior;

		IFocusAndSelectionController focusAndSelectionController;
		bool multiSelectCore = false;
		GridColumn[] currentColumns;
		/// <summary>
		/// Parallel to currentColumns: a non-null entry means the column was already on the view
		/// and was reused, so DisposeCurrentColumns leaves it alone.
		/// </summary>
		GridColumn[] existingColumns;
		GridColumn renameColumn;
		/// <summary>
		/// Set by CellValueChanged and cleared by BeginRename, so closing an editor without
		/// changing a value raises no rename.
		/// </summary>
		bool allowRaiseRename;
		/// <summary>
		/// Nesting depth of data source calculations; above zero the empty area shows the loading
		/// text.
		/// </summary>
		int inEnumeration;

		public ColumnViewWrapperBase(GridControlListViewAdapter gridAdapter, GridControlViewCollection views)
			: base(gridAdapter, views) {
			this.incrementalSearchBehavior = new IncrementalSearchBehavior<TView, KeyPressEventHandler>(InternalView, GetIncrementalSearchViewTraits());
			this.renameRepositoryItem = new RepositoryItemTextEdit { AutoHeight = false, Name = "renameRepositoryItem" };
			SubscribeRepositoryItemEvents();
			UpdateFocusAndSelectionController();
		}
		void UpdateFocusAndSelectionController() {
			focusAndSelectionController = CreateFocusAndSelectionController();
		}
		internal virtual IFocusAndSelectionController CreateFocusAndSelectionController() {
			return FocusAndSelectionControllerFactory.CreateController(MultiSelect);
		}
		public override bool MultiSelect {
			get { return multiSelectCore; }
			set {
				// Equal values return early, so the controller is rebuilt only when the mode
				// really changes; the view itself stays multi-select (see OnInitializeView) and
				// single selection is enforced by the controller.
				if (value == MultiSelect) return;
				multiSelectCore = value;
				UpdateFocusAndSelectionController();
			}
		}
		public override void FocusDataItem(object dataItem) {
			var rowHandle = InternalView.FindRow(dataItem);
			InternalView.FocusedRowHandle = rowHandle;
		}
		public override void SelectDataItems(IEnumerable<object> dataItems) {
			if(dataItems == null)
				return ;

			InternalView.BeginSelection();
			foreach(var dataItem in dataItems) {
				var rowHandle = InternalView.FindRow(dataItem);
				InternalView.SelectRow(rowHandle);
			}
			InternalView.EndSelection();
		}
		public override void ClearSorting() {
			InternalView.ClearSorting();
		}
		public override void Sort(IReadOnlyList<GridControlAdapterSortColumnInfo> columnsSortInfo) {
			// Orders are applied in list order, one column at a time.
			foreach(var columnInfo in columnsSortInfo) {
				columnInfo.Column.SortOrder = columnInfo.SortOrder;
			}
		}
		public override void UpdateColumns(IColumnInfoProvider columnsInfoProvider) {
			DisposeCurrentColumns();
			var renameColumnIndex = -1;
			if(columnsInfoProvider != null) {				
				// Rebuilds the column set from scratch. Columns whose field name already exists on
				// the view are reused; the rest are created. An unbound column at index 2, for
				// example, gets the field name "Unbound2".
				currentColumns = new GridColumn[columnsInfoProvider.VisibleColumns.Length];
				existingColumns = new GridColumn[currentColumns.Length];
				for(int i = 0; i < currentColumns.Length; i++) {
					var columnInfo = columnsInfoProvider.VisibleColumns[i];
					var isUnbound = String.IsNullOrEmpty(columnInfo.FieldName);
					var fieldName = isUnbound ? "Unbound" + i : columnInfo.FieldName;
					var column = InternalView.Columns.ColumnByFieldName(fieldName);
					existingColumns[i] = column;
					if(column == null) {
						column = CreateColumn(columnInfo, fieldName, isUnbound, i);
					}
					// Tag keeps the IColumnInfo so the unbound-data and custom-sort handlers can
					// find the property key for the column.
					column.Tag = columnInfo;
					if(columnInfo == columnsInfoProvider.RenameColumn) {
						renameColumnIndex = i;
						// Created columns are read-only; only the rename column becomes editable
						// and gets the rename text editor.
						column.OptionsColumn.ReadOnly = false;
					}
					currentColumns[i] = column;
				}
				InternalView.Columns.AddRange(currentColumns);
				if(renameColumnIndex != -1) {
					this.renameColumn = currentColumns[renameColumnIndex];
					this.renameColumn.ColumnEdit = renameRepositoryItem;
					InternalView.FocusedColumn = renameColumn;
				}
			}
			// Runs even with a null provider, in which case currentColumns is null and
			// renameColumnIndex is -1.
			PostUpdateColumns(columnsInfoProvider, currentColumns, renameColumnIndex);
		}
		protected virtual void PostUpdateColumns(IColumnInfoProvider columnsInfoProvider, GridColumn[] currentColumns, int renameColumnIndex) { }
		void DisposeCurrentColumns() {
			this.renameColumn = null;
			if (currentColumns == null)
				return;
			for (int i = 0; i < currentColumns.Length; i++) {
				// Only columns this class created are disposed; reused ones belong to the view.
				if(existingColumns[i] == null) {
					currentColumns[i].ColumnEdit = null;
					currentColumns[i].Dispose();
				}
			}
			existingColumns = null;
			currentColumns = null;
		}
		public override void ApplySorting(ServerModeOrderDescriptor[] descriptors) {
			// Descriptors that match no column are skipped; a null or empty array clears sorting
			// instead.
			if(descriptors != null && descriptors.Length > 0) {
				var columnsInfo = new List<GridColumnSortInfo>();
				foreach(var descriptor in descriptors) {
					var column = InternalView.Columns.ColumnByFieldName(descriptor.SortPropertyName);
					if(column != null) {
						var order = descriptor.IsDesc ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending;
						columnsInfo.Add(new GridColumnSortInfo(column, order));
					}
				}
				InternalView.SortInfo.ClearAndAddRange(columnsInfo.ToArray());
			} else
				InternalView.ClearSorting();
		}

		#region Subscribe events
		protected override void OnInitializeView(GridControl gridControl) {
			base.OnInitializeView(gridControl);
			// Always on, whatever MultiSelect says; the focus and selection controller narrows the
			// selection in single mode.
			InternalView.OptionsSelection.MultiSelect = true;
			gridControl.RepositoryItems.Add(renameRepositoryItem);
		}
		protected override void OnReleaseView(GridControl gridControl) {
			gridControl.RepositoryItems.Remove(renameRepositoryItem);
			base.OnReleaseView(gridControl);
		}

		void SubscribeRepositoryItemEvents() {
			renameRepositoryItem.EditValueChanged += RepositoryItemNameTextEdit_EditValueChanged;
		}
		void UnsubscribeRepositoryItemEvents() {
			renameRepositoryItem.EditValueChanged -= RepositoryItemNameTextEdit_EditValueChanged;
		}
		protected override void SubscribeViewEvents() {
			base.SubscribeViewEvents();
			SubscribeViewEventsInternal();
		}
		protected override void UnsubscribeViewEvents() {
			base.UnsubscribeViewEvents();
			UnsubscribeViewEventsInternal();
		}
		void SubscribeViewEventsInternal() {
			InternalView.CustomDrawEmptyForeground += InternalView_CustomDrawEmptyForeground;
			InternalView.ShownEditor += InternalView_ShownEditor;
			InternalView.HiddenEditor += InternalView_HiddenEditor;
			InternalView.CellValueChanged += InternalView_CellValueChanged;
			InternalView.CustomUnboundColumnData += InternalView_CustomUnboundColumnData;
			InternalView.CustomColumnSort += InternalView_CustomColumnSort;
			InternalView.StartSorting += InternalView_StartSorting;
			InternalView.EndSorting += InternalView_EndSorting;
			InternalView.SelectionChanged += InternalView_SelectionChanged;
			InternalView.FocusedRowObjectChanged += InternalView_FocusedRowObjectChanged;
			InternalView.CustomRowFilter += InternalView_CustomRowFilter;
		}
		void UnsubscribeViewEventsInternal() {
			InternalView.CustomDrawEmptyForeground -= InternalView_CustomDrawEmptyForeground;
			InternalView.ShownEditor -= InternalView_ShownEditor;
			InternalView.HiddenEditor -= InternalView_HiddenEditor;
			InternalView.CellValueChanged -= InternalView_CellValueChanged;
			InternalView.CustomUnboundColumnData -= InternalView_CustomUnboundColumnData;
			InternalView.CustomColumnSort -= InternalView_CustomColumnSort;
			InternalView.StartSorting -= InternalView_StartSorting;
			InternalView.EndSorting -= InternalView_EndSorting;
			InternalView.SelectionChanged -= InternalView_SelectionChanged;
			InternalView.FocusedRowObjectChanged -= InternalView_FocusedRowObjectChanged;
			InternalView.CustomRowFilter -= InternalView_CustomRowFilter;
		}
		#endregion

		protected override void OnViewKeyDown(KeyEventArgs e) {
			// With an editor open, Left and Right drop a full-text selection and are marked
			// handled; Enter closes the editor, which fires HiddenEditor and so finishes a rename,
			// and skips the base handling.
			if(InternalView.ActiveEditor != null) {
				if(e.KeyData == Keys.Left || e.KeyData == Keys.Right) {
					var textEdit = InternalView.ActiveEditor as TextEdit;
					if(textEdit != null && textEdit.SelectedText == textEdit.Text) {
						textEdit.DeselectAll();
					}
					e.Handled = true;
				}
				if(e.KeyData == Keys.Enter) {
					InternalView.CloseEditor();
					e.Handled = true;
					return;
				}
			}
			base.OnViewKeyDown(e);
		}
		void InternalView_CellValueChanged(object sender, CellValueChangedEventArgs e) {
			allowRaiseRename = true;
		}
		void InternalView_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e) {
			var columnInfo = e.Column.Tag as IColumnInfo;
			// Columns without an IColumnInfo tag are left to the view; the others take their value
			// from QueryItemData listeners, keyed by the column's property key.
			if(columnInfo != null) {
				var args = new QueryItemDataEventArgs(e.Row, columnInfo.PropertyKey);
				RaiseQueryItemData(args);
				e.Value = args.Data;
			}
		}
		void InternalView_StartSorting(object sender, EventArgs e) {
			var columnsInfo = InternalView.SortedColumns.Select(x => new GridControlAdapterSortColumnInfo(x, x.SortOrder)).ToArray();
			RaiseStartSorting(new GridControlAdapterStartSortingEventArgs(columnsInfo));
		}
		void InternalView_EndSorting(object sender, EventArgs e) {
			RaiseEndSorting();
		}
		void InternalView_CustomColumnSort(object sender, CustomColumnSortEventArgs e) {
			var columnInfo = e.Column.Tag as IColumnInfo;
			// Every created column uses custom sort mode, so comparisons for tagged columns come
			// from QueryCompareItemsResult listeners.
			if(columnInfo != null) {
				var args = new QueryCompareItemsResultEventArgs(e.RowObject1, e.RowObject2, columnInfo.PropertyKey);
				RaiseQueryCompareItemsResult(args);
				e.Result = args.CompareResult;
				e.Handled = true;
			}
		}
		void InternalView_FocusedRowObjectChanged(object sender, FocusedRowObjectChangedEventArgs e) {
			focusAndSelectionController.ProcessFocusChanged(this, e.FocusedRowHandle);
		}
		void InternalView_SelectionChanged(object sender, SelectionChangedEventArgs e) {
			// While the data source is changing, an empty selection is reported instead of reading
			// the view's selected rows.
			var selectedRows = gridAdapter.IsDataSourceChanging ? EmptyArray<int>.Instance : InternalView.GetSelectedRows();
			focusAndSelectionController.ProcessSelectionChanged(this, selectedRows);
		}
		void RepositoryItemNameTextEdit_EditValueChanged(object sender, EventArgs e) {
			var textEdit = sender as TextEdit;
			if(textEdit == null)
				return;
			newItemName = textEdit.Text;
		}
		void InternalView_CustomRowFilter(object sender, RowFilterEventArgs e) {
			// Only rows the view would show are passed to listeners; a row already hidden stays
			// hidden.
			if(e.Visible) {
				var args = new QueryFilterItemByIndex(e.ListSourceRow);
				RaiseQueryFilterItemByIndex(args);
				e.Visible = args.Visible;
				e.Handled = true;
			}
		}
		void InternalView_CustomDrawEmptyForeground(object sender, CustomDrawEventArgs e) {
			var viewText = GetEmptyAreaText();
			Size viewSize = e.Appearance.CalcTextSize(e.Cache, viewText, e.Bounds.Width).ToSize();
			// Centres the text horizontally, 10 pixels below the top: for a 300-pixel-wide area
			// and 120-pixel-wide text, the x offset is 90.
			int xOffsetCenter = (e.Bounds.Width - viewSize.Width) / 2;
			int yOffsetNew = e.Bounds.Y + 10;
			var r = new Rectangle(new Point(xOffsetCenter, yOffsetNew), viewSize);
			e.Appearance.DrawString(e.Cache, viewText, r);
		}
		void InternalView_ShownEditor(object sender, EventArgs e) {
			// Editor properties are made writable each time one is shown.
			InternalView.ActiveEditor.Properties.ReadOnly = false;
		}
		void InternalView_HiddenEditor(object sender, EventArgs e) {
			// Editing is switched off again so the view opens no editor until the next
			// ProcessRename.
			InternalView.OptionsBehavior.Editable = false;
			RenameItem();
		}

		string newItemName = string.Empty;
		void RenameItem() {
			if(allowRaiseRename)
				RaiseItemRenamed(new ItemRenamedEventArgs(FocusedItem, newItemName));
		}

		public override void ProcessRename() {
			InternalView.OptionsBehavior.Editable = true;
			BeginRename(InternalView);
		}
		void BeginRename(TView view) {
			// Resets the rename state, then focuses the rename column both now and in a callback
			// posted with BeginInvoke, which shows the editor once pending messages are processed.
			// If the view has no GridControl, no editor is shown.
			allowRaiseRename = false;
			newItemName = string.Empty;
			if(renameColumn != null) {
				view.FocusedColumn = renameColumn;
			}
			view.GridControl?.BeginInvoke(new Action<TView, GridColumn>((v, rc) => {
				if(rc != null) {
					v.FocusedColumn = rc;
				}
				v.ShowEditor();
			}), view, renameColumn);
		}

		#region calculation
		public override void OnStartDataSourceCalculation() {
			inEnumeration++;
		}
		public override void OnEndDataSourceCalculation() {
			inEnumeration--;
		}
		string GetEmptyAreaText() {
			// Chooses the loading text while any calculation is in progress, otherwise the
			// empty-area text.
			return inEnumeration > 0 ? DialogsLocalizer.GetString(DialogsStringId.LoadingArea) : DialogsLocalizer.GetString(DialogsStringId.EmptyArea);
		}
		#endregion
		#region IFocusAndSelectionControllerClient<int>
		void IFocusAndSelectionControllerClient<int>.BeginSelection() {
			InternalView.BeginSelection();
		}
		void IFocusAndSelectionControllerClient<int>.EndSelection() {
			InternalView.EndSelection();
		}
		void IFocusAndSelectionControllerClient<int>.UnselectAll() {
			ClearSelection(InternalView);
		}
		/// <summary>
		/// Selects the row handles in one batch, then publishes the matching data objects through
		/// SelectedItems.
		/// </summary>
		void IFocusAndSelectionControllerClient<int>.SelectItems(IEnumerable<int> items) {
			(this as IFocusAndSelectionControllerClient<int>).BeginSelection();
			foreach(var item in items)
				InternalView.SelectRow(item);
			var dataItems = items?.Select(x => InternalView.GetRow(x));
			(this as IFocusAndSelectionControllerClient<int>).EndSelection();
			SelectedItems = dataItems;
		}
		int IFocusAndSelectionControllerClient<int>.GetFocusedItem() {
			return InternalView.FocusedRowHandle;
		}
		void IFocusAndSelectionControllerClient<int>.FocusItem(int item) {
			// The data object is read back from the view after the handle is set and becomes
			// FocusedItem.
			InternalView.FocusedRowHandle = item;
			var dataItem = InternalView.FocusedRowObject;
			FocusedItem = dataItem;
		}
		#endregion

		protected override void DisposeCore() {
			base.DisposeCore();
			DisposeCurrentColumns();
			// Handlers are detached before the rename editor is disposed; columns are disposed
			// before it too.
			UnsubscribeRepositoryItemEvents();
			renameRepositoryItem.Dispose();
			incrementalSearchBehavior.Dispose();
		}


		#region static
		static void ClearSelection(ColumnView view) {
			view.ClearSelection();
		}
		static GridColumn CreateColumn(IColumnInfo columnInfo, string fieldName, bool useUnboundMode, int index) {
			var column = new GridColumn {
				Name = columnInfo.ColumnName,
				Caption = columnInfo.ColumnName,
				Visible = true,
				VisibleIndex = index
			};
			column.OptionsColumn.AllowShowHide = columnInfo.AllowHide;
			column.OptionsColumn.ReadOnly = true;
			column.FieldName = fieldName;
			// Custom sort mode routes every comparison through InternalView_CustomColumnSort.
			column.SortMode = ColumnSortMode.Custom;
			if(useUnboundMode)
				column.UnboundDataType = columnInfo.PropertyType;
			// A format provider takes precedence; without one, DateTime values use the standard
			// "g" pattern (short date and short time).
			if(columnInfo.FormatProvider != null) {
				column.DisplayFormat.FormatType = FormatType.Custom;
				column.DisplayFormat.Format = columnInfo.FormatProvider;
			} else if(columnInfo.PropertyType == typeof(DateTime)) {
				column.DisplayFormat.FormatString = "g";
				column.DisplayFormat.FormatType = FormatType.DateTime;
			}
			return column;
		}
		#endregion

		internal abstract IncrementalSearchControlTraits<TView, KeyPressEventHandler> GetIncrementalSearchViewTraits();
	}
}
