/*
 * Shows a DataTable in a grid as a selection dialog: the user picks one row, or in multi-select
 * mode checks several, and SelectedValues returns the chosen rows' key-column values. The
 * constructor builds the layout, then Init stores the table, schema, keys and mode and calls
 * Configure. Configure binds the grid, adds the CHECKED column for multi-select, and hooks the
 * toolbar, grid and button handlers. OnShown places the cursor. Enter, double-click, OK, Escape,
 * Cancel and the EXIT tool set DialogResult under their own conditions. OnFormClosed unhooks the
 * handlers and saves the layout profile that OnLoad restored.
 */
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Allabex.Core.DomainObjects;
using Allabex.Core.ResourceProvider;
using Allabex.Core.Utils;
using Allabex.Core.WinViews;
using Allabex.Core.WinViews.Controls;
using Allabex.Core.WinViews.Utils;
using Allabex.Smeta.WinViews.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Allabex.Smeta.WinViews.Forms
{
    /// <summary>
    /// Форма для выбора элемента справочника
    /// </summary>
    public class FormSelect : Form
    {
        private DataTable m_dataTable;
        private Dictionary<string, string> m_visualSchema;
        /// <summary>
        /// Column names copied into each dictionary returned by SelectedValues.
        /// </summary>
        private List<string> m_keys;
        /// <summary>
        /// Key/value pairs whose first matching row gets checked during Configure; the constructor
        /// passes an empty list, so nothing starts checked.
        /// </summary>
        private List<KeyValuePair<string, object>> m_startSelection;
        private bool m_multiSelect;

        /// <summary>
        /// Created lazily by the UltraToolbarsManager getter, so the toolbar exists only after the
        /// first access, which Configure makes.
        /// </summary>
        private UltraToolbarsManager m_ultraToolbarsManager;

        #region WinForm Designer

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel FormColumnsSelect_Fill_Panel;
        private KSPanel ksPanel1;
        public UltraButton ButtonOK;
        private UltraButton ButtonCancel;
        private KSPanel ksPanel2;
        private Allabex.Core.WinViews.KSControls.KSGrid2 KSGrid;
        public Allabex.Core.WinViews.KSControls.KSLabel2 Label;

        #endregion WinForm Designer

        public UltraGrid Grid
        {
            get { return KSGrid.UltraGrid; }
        }

        /// <summary>
        /// Profile name handed to FormUtils.LoadProfile and SaveProfile; the four-argument
        /// constructor uses "FORM_SELECT".
        /// </summary>
        private string ProfileName { get; set; }

        /// <summary>
        /// Переход к предыдущей странице по двойному щелчку на строке таблицы
        /// </summary>
        public bool DoubleClickClose { get; set; }

        /// <summary>
        /// Разрешить закрытие формы
        /// </summary>
        public bool AllowExit { get; set; }

        /// <summary>
        /// Активная строка(на нее выставляется курсор)
        /// </summary>
        public DataRow ActiveDataRow { get; set; }

        /// <summary>
        /// ToolBar OWNER параметра
        /// </summary>
        public UltraToolbarsManager UltraToolbarsManager
        {
            get
            {
                if (m_ultraToolbarsManager == null)
                {
                    // Built once, with the grid check tools and an exit tool; Configure later
                    // looks up MARK_INVERT and UNMARK among these tools by key.
                    KSToolbarsManager ultraToolbarsManager = ToolbarUtils.CreateToolbarsManager(this, true, "");
                    ToolbarUtils2.CreateGridCheckedTools(ultraToolbarsManager, 0);
                    ToolbarUtils.CreateExitTool(ultraToolbarsManager, true);
                    m_ultraToolbarsManager = ultraToolbarsManager;
                }

                return m_ultraToolbarsManager;
            }
        }

        public UltraButton ButtonChoose;

        /// <summary>
        /// Выбранные значения
        /// </summary>
        public List<Dictionary<string, object>> SelectedValues
        {
            get
            {
                List<Dictionary<string, object>> result = new List<Dictionary<string, object>>();
                // Multi-select reads every row whose CHECKED cell is set; single-select looks only
                // at the active row. For keys {"ID","NAME"} and two checked rows, the result holds
                // two dictionaries, each with ID and NAME.
                if (m_multiSelect)
                {
                    foreach (UltraGridRow checkedRow in Allabex.Core.WinViews.Utils.GridUtils.GetCheckedRows(Grid, "CHECKED", true))
                    {
                        // The dictionaries use a case-insensitive comparer, so a caller can read
                        // "id" for a key given as "ID".
                        Dictionary<string, object> value = m_keys.ToDictionary(key => key, key => checkedRow.GetCellValue(key), StringComparer.OrdinalIgnoreCase);
                        result.Add(value);
                    }
                }
                else
                {
                    // With no active row, or with a group-by row active, the result is an empty
                    // list.
                    if (Grid.ActiveRow != null && Grid.ActiveRow.IsDataRow)
                    {
                        Dictionary<string, object> value = m_keys.ToDictionary(key => key, key => Grid.ActiveRow.GetCellValue(key), StringComparer.OrdinalIgnoreCase);
                        result.Add(value);
                        if (Grid.ActiveCell != null)
                        {
                            // Only single-select adds the active cell's display text.
                            // Dictionary.Add throws if a key already equals ACTIVE_CELL_VALUE,
                            // ignoring case.
                            value.Add("ACTIVE_CELL_VALUE", Grid.ActiveCell.Text);
                        }
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="data">Данные для селекта</param>
        /// <param name="visualSchema">Визуальная схема</param>
        /// <param name="keys">Возвращаемые ключи</param>
        /// <param name="multiSelect">Множественный выбор</param>
        /// <param name="profileName">Имя файла с профилем</param>
        public FormSelect(DataTable data, Dictionary<string, string> visualSchema, List<string> keys, bool multiSelect, string profileName)
        {
            this.ProfileName = profileName;

            //
            // Необходимый метод для поддержки конструктора
            //
            InitializeComponent();

            // The grid is bound inside Init, so the italic pass below can walk its rows.
            Init(data, visualSchema, keys, multiSelect, new List<KeyValuePair<string, object>>());
            DoubleClickClose = true;
            // The Choose button from the designer layout is hidden.
            ButtonChoose.Visible = false;
            FormUtils.ScaleForm(this);
            FormUtils.SetPlatformSpecificFont(this);

            // Rows whose DIS_EDIT or DIS_MERGE cell reads "1" are shown in italics. Each column is
            // checked before it is read, so a table with only one of them never touches the
            // missing one.
            if (data.Columns.Contains("DIS_EDIT") || data.Columns.Contains("DIS_MERGE"))
            {
                foreach (var row in Grid.Rows.GetAllNonGroupByRows())
                {
                    if (row.IsDataRow)
                    {
                        if ((data.Columns.Contains("DIS_EDIT") && row.GetCellValue("DIS_EDIT").ToString() == "1")
                        || (data.Columns.Contains("DIS_MERGE") && row.GetCellValue("DIS_MERGE").ToString() == "1"))
                        {
                            row.Appearance.FontData.Italic = DefaultableBoolean.True;
                        }
                    }
                }
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Runs after base.OnLoad, so the saved profile is applied to the fully configured
            // form.
            FormUtils.LoadProfile(this, ProfileName);
        }

        public FormSelect(DataTable data, Dictionary<string, string> visualSchema, List<string> keys, bool multiSelect)
            : this(data, visualSchema, keys, multiSelect, "FORM_SELECT")
        {
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Detaches each handler that Configure and OnShown attached, then saves the profile
            // while the grid layout still exists.
            UltraToolbarsManager.ToolClick -= UltraToolbarsManager_ToolClick;
            Grid.DoubleClickCell -= new DoubleClickCellEventHandler(Grid_DoubleClickCell);
            Grid.KeyDown -= new KeyEventHandler(Grid_KeyDown);
            ButtonOK.Click -= ButtonOK_Click;
            ButtonCancel.Click -= ButtonCancel_Click;

            Grid.BeforeCellDeactivate -= Grid_BeforeCellDeactivate;

            FormUtils.SaveProfile(this, ProfileName);

            base.OnFormClosed(e);
        }

        private void Grid_BeforeCellDeactivate(object sender, CancelEventArgs e)
        {
            // While a preset ActiveDataRow exists, leaving the current cell is cancelled, which
            // keeps the cursor on that row. This handler is attached only in OnShown.
            if(this.ActiveDataRow != null)
            {
                e.Cancel = true;
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // A DialogResult of OK does not close the form while ButtonOK is disabled.
            if (DialogResult == DialogResult.OK && !ButtonOK.Enabled)
            {
                e.Cancel = true;
            }

            base.OnFormClosing(e);
        }

        /// <summary>
        /// Инициализация
        /// </summary>
        private void Init(DataTable data, Dictionary<string, string> visualSchema, List<string> keys, bool multiSelect, List<KeyValuePair<string, object>> startSelection)
        {
            this.m_dataTable = data;
            this.m_visualSchema = visualSchema;
            this.m_keys = keys;
            this.m_multiSelect = multiSelect;
            this.m_startSelection = startSelection;

            // Needs the fields set first, because Configure reads m_multiSelect and
            // m_startSelection.
            Configure(m_dataTable);
        }

        /// <summary>
        /// Первоначальная настройка формы
        /// </summary>
        /// <param name="data"></param>
        private void Configure(DataTable data)
        {
            Icon = ResourceProvider.LoadImage("dict").ToIcon();
            Text = "Выберите значение...";

            ToolbarUtils.Configure(UltraToolbarsManager, Text, false);
            UltraToolbarsManager.ToolClick += UltraToolbarsManager_ToolClick;

            //Основной грид
            GridUtils.Configure(Grid);
            Grid.DoubleClickCell += new DoubleClickCellEventHandler(Grid_DoubleClickCell);
            Grid.KeyDown += new KeyEventHandler(Grid_KeyDown);
            Grid.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;

            Grid.BeginUpdate();
            // Binding happens between BeginUpdate and EndUpdate, so the grid redraws once instead
            // of during column creation.
            Grid.DataSource = data;
            Grid.EndUpdate();

            Allabex.Core.WinViews.Utils.GridUtils.SetColumnProperties(Grid, !m_multiSelect, true);

            if (m_multiSelect)
            {
                GridUtils2.AddCheckedColumn(Grid);
                // The row list is taken after the CHECKED column is added, so each row already has
                // the cell that the loop sets.
                var rows = Grid.Rows.GetRowEnumerator(GridRowType.DataRow).OfType<UltraGridRow>().ToList();

                foreach (var startSelectionItem in m_startSelection)
                {
                    var key = startSelectionItem.Key;
                    var value = startSelectionItem.Value;
                    // object.Equals compares boxed values by type, so a start value of int 5 does
                    // not match a cell holding long 5. Only the first matching row per pair is
                    // checked.
                    var row = rows.FirstOrDefault(r => object.Equals(r.GetCellValue(key), value));
                    if (row != null)
                    {
                        row.Cells["CHECKED"].SetValue(true, false);
                    }
                }

                if (m_startSelection.Count > 0)
                {
                    // Commits the programmatic checks to the data source, only when some were
                    // applied.
                    Grid.UpdateData();
                }
            }
            else
            {
                // In single-select there is no CHECKED column, so the bulk check tools are hidden.
                UltraToolbarsManager.Tools["MARK_INVERT"].SharedProps.Visible = false;
                UltraToolbarsManager.Tools["UNMARK"].SharedProps.Visible = false;
            }

            // Applied after the CHECKED column exists, so the schema sees the final set of
            // columns.
            GridUtils2.ApplyVisualSchema(Grid, this.m_visualSchema);

            ButtonOK.Click += ButtonOK_Click;
            ButtonCancel.Click += ButtonCancel_Click;
        }

        /// <summary>
        /// Событие, возникающее после отображения формы
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            Grid.Focus();

            // Bands exist only once the grid is bound, so an unbound grid gets no cursor
            // placement.
            if (Grid.DisplayLayout.Bands.Count > 0)
            {
                if (this.ActiveDataRow == null)
                {
                    //Выставляем курсор в первую активную строку и ячейку
                    GridUtils.ActivateCell(Grid, GridUtils.GetFirstVisibleRow(Grid));
                }
                else
                {
                    // First throws InvalidOperationException when ActiveDataRow is not among the
                    // grid's top-level rows.
                    UltraGridRow equalRow = Grid.Rows.First(r => r.GetDataRow().Equals(this.ActiveDataRow));
                    GridUtils.ActivateCell(Grid, equalRow);

                    // Removing the handler before adding it keeps a single subscription if OnShown
                    // runs again.
                    Grid.BeforeCellDeactivate -= Grid_BeforeCellDeactivate;
                    Grid.BeforeCellDeactivate += Grid_BeforeCellDeactivate;
                }
            }
        }

        /// <summary>
        /// Обработка нажатых кнопок на гриде
        /// </summary>
        private void Grid_KeyDown(object sender, KeyEventArgs e)
        {
            UltraGrid grid = (UltraGrid)sender;

            Keys kEvent = e.KeyData;

            switch (kEvent)
            {
                case Keys.Return:
                    UltraGridRow row = grid.ActiveRow;

                    if (row != null && row.Cells != null && row.Cells.Count > 0)
                    {
                        // Enter is routed through the double-click handler, using the active cell
                        // or the row's first cell, so both gestures follow the same acceptance
                        // rules.
                        Grid_DoubleClickCell(grid, new DoubleClickCellEventArgs(grid.ActiveCell ?? row.Cells.OfType<UltraGridCell>().First()));

                    }
                    break;
                case Keys.Escape:
                    // A modal dialog closes when DialogResult is set; a modeless form needs the
                    // explicit Close.
                    DialogResult = DialogResult.Cancel;
                    if (!Modal)
                    {
                        Close();
                    }
                    break;
            }
        }

        /// <summary>
        /// Обработка двойного щелчка на гриде
        /// </summary>
        private void Grid_DoubleClickCell(object sender, DoubleClickCellEventArgs e)
        {
            if (!DoubleClickClose)
            {
                return;
            }

            var clickedRow = e.Cell.Row;

            if (clickedRow.IsDataRow)
            {
                // With a preset ActiveDataRow, only a double-click on that same row accepts; with
                // none, any data row does.
                if (this.ActiveDataRow == null || (clickedRow.GetDataRow().Equals(this.ActiveDataRow) == true))
                {
                    GridUtils.GridUnSelectAll(Grid);

                    // Setting OK closes a modal dialog, and OnFormClosing still blocks it if
                    // ButtonOK is disabled.
                    DialogResult = DialogResult.OK;
                }
            }
        }

        /// <summary>
        /// Обработка щелчка на инструментальном баре
        /// </summary>
        private void UltraToolbarsManager_ToolClick(object sender, ToolClickEventArgs e)
        {
            if (e.Tool.Key == "EXIT")
            {
                DialogResult = DialogResult.Cancel;
                if (!Modal)
                {
                    Close();
                }
                return;
            }
            // Every tool key other than EXIT is passed to the shared grid tool handler together
            // with this grid.
            Allabex.Smeta.WinViews.UI.BaseSmetaViewUI.ToolClickGrid(Grid, e.Tool.Key);
        }

        /// <summary>
        /// Обработка клика по кнопке ОТМЕНА
        /// </summary>
        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            if (!Modal)
            {
                Close();
            }
        }

        /// <summary>
        /// Обработка клика по кнопке OK
        /// </summary>
        private void ButtonOK_Click(object sender, EventArgs e)
        {
            // AllowExit defaults to false, so OK does nothing until a caller sets it.
            if (!AllowExit)
            {
                return;
            }

            bool valueSelected = false;
            // In multi-select mode, an active data row counts as a choice even with nothing
            // checked; it is then checked so that SelectedValues, which reads checked rows,
            // returns it.
            if (m_multiSelect)
            {
                if (Allabex.Core.WinViews.Utils.GridUtils.GetCheckedRows(Grid, "CHECKED", false).Count > 0)
                {
                    valueSelected = true;
                }
                else if (Grid.ActiveRow != null && Grid.ActiveRow.IsDataRow)
                {
                    // Checking the active row and calling UpdateData makes SelectedValues, which
                    // reads checked rows, return it.
                    Grid.ActiveRow.Cells["CHECKED"].SetValue(true, false);
                    Grid.UpdateData();
                    valueSelected = true;
                }
            }
            else
            {
                if (Grid.ActiveRow != null && Grid.ActiveRow.IsDataRow)
                {
                    valueSelected = true;
                }
            }

            if (valueSelected)
            {
                DialogResult = DialogResult.OK;
                if (!Modal)
                {
                    Close();
                }
            }
            else
            {
                // Nothing was chosen, so the form stays open after the warning.
                ChooseBox.Show("Не выбрано значение", "Внимание", ChooseIcons.Warning);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Only managed disposal releases the designer container, which the layout code never
            // fills.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid fills the upper panel. OK, Cancel and Choose are anchored to the bottom right,
        /// and the label is anchored along the bottom edge.
        /// </summary>
        private void InitializeComponent()
        {
            this.FormColumnsSelect_Fill_Panel = new System.Windows.Forms.Panel();
            this.ksPanel1 = new Allabex.Core.WinViews.Controls.KSPanel();
            this.ButtonCancel = new Infragistics.Win.Misc.UltraButton();
            this.ButtonOK = new Infragistics.Win.Misc.UltraButton();
            this.Label = new Allabex.Core.WinViews.KSControls.KSLabel2();
            this.ksPanel2 = new Allabex.Core.WinViews.Controls.KSPanel();
            this.KSGrid = new Allabex.Core.WinViews.KSControls.KSGrid2();
            this.ButtonChoose = new Infragistics.Win.Misc.UltraButton();
            this.FormColumnsSelect_Fill_Panel.SuspendLayout();
            this.ksPanel1.SuspendLayout();
            this.ksPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // FormColumnsSelect_Fill_Panel
            // 
            this.FormColumnsSelect_Fill_Panel.Controls.Add(this.ksPanel1);
            this.FormColumnsSelect_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.FormColumnsSelect_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FormColumnsSelect_Fill_Panel.Location = new System.Drawing.Point(0, 0);
            this.FormColumnsSelect_Fill_Panel.Name = "FormColumnsSelect_Fill_Panel";
            this.FormColumnsSelect_Fill_Panel.Size = new System.Drawing.Size(525, 347);
            this.FormColumnsSelect_Fill_Panel.TabIndex = 0;
            // 
            // ksPanel1
            // 
            this.ksPanel1.AutoScroll = false;
            this.ksPanel1.Controls.Add(this.ButtonChoose);
            this.ksPanel1.Controls.Add(this.ButtonCancel);
            this.ksPanel1.Controls.Add(this.ButtonOK);
            this.ksPanel1.Controls.Add(this.Label);
            this.ksPanel1.Controls.Add(this.ksPanel2);
            this.ksPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ksPanel1.Location = new System.Drawing.Point(0, 0);
            this.ksPanel1.Name = "ksPanel1";
            this.ksPanel1.Size = new System.Drawing.Size(525, 347);
            this.ksPanel1.TabIndex = 0;
            this.ksPanel1.UseBeginInvokeOnSizeChanged = false;
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonCancel.Location = new System.Drawing.Point(438, 321);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.ShowFocusRect = false;
            this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.ButtonCancel.TabIndex = 5;
            this.ButtonCancel.Text = "Отмена";
            // 
            // ButtonOK
            // 
            this.ButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonOK.Location = new System.Drawing.Point(357, 321);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.ShowFocusRect = false;
            this.ButtonOK.Size = new System.Drawing.Size(75, 23);
            this.ButtonOK.TabIndex = 4;
            this.ButtonOK.Text = "OK";
            // 
            // Label
            // 
            this.Label.AllowEmpty = false;
            this.Label.AltVisible = false;
            this.Label.Anchor = ((Allabex.Core.Views.Controls.KSAnchorStyles)(((Allabex.Core.Views.Controls.KSAnchorStyles.Bottom | Allabex.Core.Views.Controls.KSAnchorStyles.Left) 
            | Allabex.Core.Views.Controls.KSAnchorStyles.Right)));
            this.Label.AutoSize = true;
            this.Label.BindingPropertyName = null;
            this.Label.DictionaryEnabled = false;
            this.Label.IsBindable = false;
            this.Label.KSControls = null;
            this.Label.LabelControl = null;
            this.Label.Location = new System.Drawing.Point(3, 326);
            this.Label.Name = "Label";
            this.Label.ProfileEnabled = false;
            this.Label.ProfileKey = null;
            this.Label.ReadOnly = false;
            this.Label.Schema = null;
            this.Label.Size = new System.Drawing.Size(0, 0);
            this.Label.TabIndex = 6;
            // 
            // ksPanel2
            // 
            this.ksPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ksPanel2.AutoScroll = false;
            this.ksPanel2.Controls.Add(this.KSGrid);
            this.ksPanel2.Location = new System.Drawing.Point(0, 2);
            this.ksPanel2.Name = "ksPanel2";
            this.ksPanel2.Size = new System.Drawing.Size(525, 315);
            this.ksPanel2.TabIndex = 3;
            this.ksPanel2.UseBeginInvokeOnSizeChanged = false;
            // 
            // KSGrid
            // 
            this.KSGrid.AddRowPluginName = null;
            this.KSGrid.AllowEmpty = false;
            this.KSGrid.AltVisible = false;
            this.KSGrid.BindingPropertyName = null;
            this.KSGrid.DictionaryEnabled = false;
            this.KSGrid.Dock = Allabex.Core.Views.Controls.KSDockStyle.Fill;
            this.KSGrid.EnableAddRowOnEnter = false;
            this.KSGrid.EnabledGroup = false;
            this.KSGrid.KSControls = null;
            this.KSGrid.LabelControl = null;
            this.KSGrid.Location = new System.Drawing.Point(0, 0);
            this.KSGrid.Name = "KSGrid";
            this.KSGrid.ProfileKey = null;
            this.KSGrid.Schema = null;
            this.KSGrid.Size = new System.Drawing.Size(525, 315);
            this.KSGrid.SyncFilterWithGroup = true;
            this.KSGrid.TabIndex = 0;
            // 
            // ButtonChoose
            // 
            this.ButtonChoose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonChoose.Location = new System.Drawing.Point(276, 321);
            this.ButtonChoose.Name = "ButtonChoose";
            this.ButtonChoose.ShowFocusRect = false;
            this.ButtonChoose.Size = new System.Drawing.Size(75, 23);
            this.ButtonChoose.TabIndex = 7;
            this.ButtonChoose.Text = "Выбрать";
            // 
            // FormSelect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(525, 347);
            this.Controls.Add(this.FormColumnsSelect_Fill_Panel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "FormSelect";
            this.Text = "Выберите значение...";
            this.FormColumnsSelect_Fill_Panel.ResumeLayout(false);
            this.ksPanel1.ResumeLayout(false);
            this.ksPanel1.PerformLayout();
            this.ksPanel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
