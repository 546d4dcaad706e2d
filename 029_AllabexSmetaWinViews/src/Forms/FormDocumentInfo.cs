/*
 * Shows a list of messages from a DataSet in a grid with status icon, date and text columns, plus
 * a multiline input box and a button for composing a new message. The constructor binds the data,
 * lays out the columns, restores the saved grid and form layout, and puts the caret in the input
 * box. SetDataSource later rebinds the grid to fresh data and clears the input. FreezeView and
 * UnFreezeView toggle the whole form's Enabled state. OnClosed saves the layout under the same
 * profile key that the constructor loaded it from.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Allabex.Core.WinViews.Utils;
using Allabex.Core.DomainObjects;
using Allabex.Core.ResourceProvider;
using Allabex.Core.WinViews.DataFilters;
using Allabex.Smeta.WinViews.Utils;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;

namespace Allabex.Smeta.WinViews.Forms
{
    public partial class FormDocumentInfo : Form
    {
        /// <summary>
        /// Shared by the grid and form profile calls, so the layout saved on close is the one
        /// restored on the next opening.
        /// </summary>
        private const string _PROFILE_KEY = "DOCUMENT_INFO";

        public FormDocumentInfo()
        {
            Icon = GdiImageUtils.ToIcon(ResourceProvider.LoadImage("message"));
            InitializeComponent();
        }

        /// <summary>
        /// The InitializeRow handler is attached before DataSource is set so that it runs for the
        /// first rows bound and their icons are loaded. The code expects band 0 to contain
        /// BIT_ICON, PostTime and MESS columns.
        /// </summary>
        public FormDocumentInfo(DataSet data) : this()
        {
            UltraGrid grid = ksGrid21.UltraGrid;
            grid.InitializeRow += grid_InitializeRow;
            grid.DataSource = data;
            GridUtils.SetColumnProperties(grid, false, true);

            grid.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
            GridUtils2.ApplyVisualSchema(grid.DisplayLayout, new Dictionary<string, string>
            {
                {"BIT_ICON", "Статус"},
                {"PostTime", "Дата"},
                {"MESS", "Сообщение"}
            });
            grid.DisplayLayout.Override.AllowRowFiltering = DefaultableBoolean.False;
            grid.DisplayLayout.Override.RowSizing = RowSizing.AutoFree;

            foreach (Infragistics.Win.UltraWinGrid.UltraGridColumn col in grid.DisplayLayout.Bands[0].Columns)
            {
                col.SortIndicator = SortIndicator.Ascending;
            }

            grid.DisplayLayout.Bands[0].Columns["MESS"].CellMultiLine = DefaultableBoolean.True;

            var col1 = grid.DisplayLayout.Bands[0].Columns["BIT_ICON"];
            col1.Style = ColumnStyle.Default;
            col1.Editor.DataFilter = new EmptyDataFilter(col1.Key);
            col1.CellAppearance.ImageHAlign = HAlign.Center;
            col1.CellAppearance.ImageVAlign = VAlign.Middle;
            col1.FilterOperatorLocation = FilterOperatorLocation.UseDefault;
            col1.FilterOperatorDefaultValue = FilterOperatorDefaultValue.InList;
            col1.FilterOperandStyle = FilterOperandStyle.AlwaysShowDropDown;
            col1.FilterOperandDropDownItems = FilterOperandDropDownItems.Value | FilterOperandDropDownItems.ItemsFromList;
            col1.Width = 34;

            FormUtils.ScaleForm(this);
            FormUtils.SetPlatformSpecificFont(this);
            // Profiles are loaded after the column setup and scaling, so saved widths and order
            // take precedence over the defaults above.
            GridUtils.LoadProfile(grid, _PROFILE_KEY);
            FormUtils.LoadProfile(this, _PROFILE_KEY);
            ultraTextEditor1.MaxLength = 1000;

            // An empty data set skips this step; otherwise the last row is made active.
            if (ksGrid21.UltraGrid.Rows.Count > 0)
            {
                GridUtils.ActivateCell(ksGrid21.UltraGrid, ksGrid21.UltraGrid.Rows[ksGrid21.UltraGrid.Rows.Count - 1]);
            }
            ultraTextEditor1.Focus();
            ultraTextEditor1.Select();
        }

        /// <summary>
        /// Disabling the form blocks the grid, the input box and the button together.
        /// </summary>
        public void FreezeView()
        {
            Enabled = false;
        }

        public void UnFreezeView()
        {
            Enabled = true;
        }
        
        private void grid_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            // The BIT_ICON value is used as a resource image name, and that image is shown in the
            // cell.
            e.Row.Cells["BIT_ICON"].Appearance.Image = ResourceProvider.LoadImage(e.Row.GetCellValue("BIT_ICON").ToString());
        }

        protected override void OnClosed(EventArgs e)
        {
            GridUtils.SaveProfile(this.ksGrid21.UltraGrid, _PROFILE_KEY);
            FormUtils.SaveProfile(this, _PROFILE_KEY);
            // The handler is removed so the grid holds no reference back to the closed form.
            ksGrid21.UltraGrid.InitializeRow -= grid_InitializeRow;
            base.OnClosed(e);
        }

        /// <summary>
        /// The InitializeRow handler attached in the constructor stays in place, so rows bound here
        /// also get their icons. The input box is cleared so the next message starts empty.
        /// </summary>
        public void SetDataSource(DataSet data)
        {
            ksGrid21.UltraGrid.DataSource = data;
            ksGrid21.UltraGrid.DisplayLayout.Bands[0].Columns["BIT_ICON"].Editor.DataFilter = new EmptyDataFilter("BIT_ICON"); //Костыль, т.к. данные биндятся не через колонки

            if (ksGrid21.UltraGrid.Rows.Count > 0)
            {
                GridUtils.ActivateCell(ksGrid21.UltraGrid, ksGrid21.UltraGrid.Rows[ksGrid21.UltraGrid.Rows.Count -1]);
            }
            ultraTextEditor1.Text = string.Empty;
            ultraTextEditor1.Focus();
            ultraTextEditor1.Select();
        }
    }
}
