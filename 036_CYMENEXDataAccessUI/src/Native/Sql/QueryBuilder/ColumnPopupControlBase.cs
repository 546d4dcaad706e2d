/*
 * An abstract popup that shows a read-only grid of column and table display names, bound to the
 * list passed in. Clicking a row, or pressing Enter or Space, stores the focused row's index in
 * CurrentRowIndex and closes the owning editor's popup. The next time the grid loads, that stored
 * row is selected again. The grid keeps a reference to the same list, so callers that change the
 * list call UpdateData to redraw it.
 */
using CYMENEX.Utils;
using CYMENEX.XtraEditors;
using CYMENEX.XtraGrid;
using CYMENEX.XtraGrid.Columns;
using CYMENEX.XtraGrid.Views.Base;
using CYMENEX.XtraGrid.Views.Grid;
using CYMENEX.DataAccess.UI.Localization;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CYMENEX.DataAccess.UI.Native.Sql.QueryBuilder {
	abstract class ColumnPopupControlBase<T> : PopupContainerControl {
		protected IList<T> Data { get; }
		readonly GridControl grid;
		protected GridView View { get; }
		/// <summary>
		/// A value of -1 means nothing has been chosen yet, and Grid_Load then leaves the grid with
		/// no selection.
		/// </summary>
		protected int CurrentRowIndex { get; set; } = -1;

		protected ColumnPopupControlBase(IList<T> data) {
			Data = data;
			Size = new Size(240, 260);

			grid = new GridControl();
			((ISupportInitialize)(grid)).BeginInit();
			grid.Dock = DockStyle.Fill;
			grid.DataSource = data;
			View = new GridView(grid);
			((ISupportInitialize)(View)).BeginInit();
			View.Name = "view";
			// Each column binds by FieldName to a property of T. Column and Table are loaded but
			// hidden, and only the two display names show.
			View.Columns.AddRange(new GridColumn[] {
				new GridColumn() { FieldName = "Column", Visible = false },
				new GridColumn() { FieldName = "Table", Visible = false },
				new GridColumn() { FieldName = "ColumnDisplayName", Caption = DataAccessUILocalizer.GetString(DataAccessUIStringId.CaptionColumn), Visible = true },
				new GridColumn() { FieldName = "TableDisplayName", Caption = DataAccessUILocalizer.GetString(DataAccessUIStringId.CaptionTable), Visible = true }
			});
			View.OptionsCustomization.AllowGroup = false;
			View.OptionsCustomization.AllowColumnMoving = false;
			View.OptionsCustomization.AllowFilter = false;
			View.OptionsCustomization.AllowSort = false;
			View.OptionsMenu.EnableColumnMenu = false;
			View.OptionsView.ShowGroupPanel = false;
			View.OptionsView.ShowIndicator = false;
			View.OptionsView.ShowHorizontalLines = DefaultBoolean.False;
			View.OptionsView.ShowVerticalLines = DefaultBoolean.False;
			View.OptionsBehavior.Editable = false;
			// Cells cannot be edited, so typing moves the focus to a matching row instead.
			View.OptionsBehavior.AllowIncrementalSearch = true;
			View.OptionsSelection.EnableAppearanceFocusedCell = false;
			View.FocusRectStyle = DrawFocusRectStyle.CellFocus;
			((ISupportInitialize)(View)).EndInit();
			grid.MainView = View;
			grid.ViewCollection.AddRange(new BaseView[] { View });
			grid.Load += Grid_Load;
			((ISupportInitialize)(grid)).EndInit();
			Controls.Add(grid);
		}

		public void UpdateData() {
			grid.RefreshDataSource();
		}

		void Grid_Load(object sender, EventArgs e) {
			View.ClearSelection();
			// CurrentRowIndex is a data-source index, so GetRowHandle turns it into the view's row
			// handle before the row is selected.
			if(CurrentRowIndex >= 0)
				View.SelectRow(View.GetRowHandle(CurrentRowIndex));
			View.Click += View_Click;
			View.KeyDown += View_KeyDown;
		}

		void View_KeyDown(object sender, KeyEventArgs e) {
			switch(e.KeyData) {
				case Keys.Enter:
				case Keys.Space:
					// Marking the key as handled stops the grid from also acting on Enter or
					// Space.
					e.Handled = true;
					Apply();
					break;
			}
		}

		void View_Click(object sender, EventArgs e) {
			Apply();
		}

		void Apply() {
			// The data-source index is stored rather than a row handle, so Grid_Load can map it
			// back after the popup reopens.
			CurrentRowIndex = View.GetFocusedDataSourceRowIndex();
			OwnerEdit.ClosePopup();
		}
	}
}
