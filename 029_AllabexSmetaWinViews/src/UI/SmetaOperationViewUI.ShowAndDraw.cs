/*
 * Drives the operation editor's display. Draw binds the left grid to OPERATIONS, where band 0
 * holds operations and band 1 their entries. It also sets up the right analytics grid, saves where
 * the credit-date label and picker sit, and builds a table of the highest copy number used by each
 * operation name. ShowRightPart then rebuilds the right-hand detail area each time a left-grid row
 * becomes active. It moves the detail controls' binding positions through ChangeBindingPosition
 * and stores the row's disable and edit flags in m_disabledOperation and m_accessEditRow.
 * SetDisabled applies those flags to every IKSControl and to the toolbars, and
 * ConfigureGridDocInclude reapplies them through SetDisabled after configuring its grid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Allabex.Core.DomainModels;
using Allabex.Core.Utils;
using Allabex.Core.Views;
using Allabex.Core.Views.ViewStates;
using Allabex.Core.WinViews.Controls;
using Allabex.Core.WinViews.DataSets;
using Allabex.Core.WinViews.KSControls;
using Allabex.Core.WinViews.UI;
using Allabex.Core.WinViews.Utils;
using Allabex.Smeta.WinViews.Utils;
using System.Text.RegularExpressions;


namespace Allabex.Smeta.WinViews.UI
{
    public partial class SmetaOperationViewUI : BaseDocumentEditView, Views.UI.ISmetaOperationView
    {
        /// <summary>
        /// A band-0 row shows the operation panels. Any other data row is treated as an entry, and
        /// its IS_DISABLE and IS_USER_EDIT_ROW flags are read from its parent operation. A null or
        /// non-data row hides every detail panel. Both data branches end by storing the flags and
        /// calling SetDisabled.
        /// </summary>
        private void ShowRightPart(UltraGridRow activeRow)
        {
            // Runs on every row change, so in read-only mode the editing tools stay hidden
            // whichever row is active.
            if (IsReadOnly)
                ToolbarUtils2.HideTools(ToolbarLeft, true, "REFRESH", "DELETE", "COPY",
                    "SHABLON_DOCUMENTS_PROV", "NEW");

            // A hidden KSTextBox2 whose binding manager has no current position (Position -1) is
            // set back to Normal status, so it is not left hidden after an empty source.
            foreach (var c in ControlUtils.FindControls(this, c => c is Core.Views.Controls.IKSControl))
            {
                if (c is KSTextBox2 t)
                    if (t.GetControlStatus(false).ControlStatus == ControlStatus.Hidden
                        && t.DataBindings.Count > 0 && t.BindingContext != null)
                    {
                        var binding = t.DataBindings[0];
                        var manager = binding.BindingManagerBase ??
                                      t.BindingContext[binding.DataSource, binding.BindingMemberInfo.BindingMember];
                        if (manager.Position == -1)
                            t.SetControlStatus(new Core.DomainModels.Dictionary.ControlStateInfo {Status = ControlStatus.Normal},
                                UltraToolTipManager);
                    }
            }

            if (activeRow != null && activeRow.IsDataRow)
            {
                // Draw disables ToolbarRight in read-only mode, so this keeps it hidden there.
                if (ToolbarRight.Enabled) ToolbarRight.Visible = true;

                var dr = GridUtils.GetDataRow(activeRow);
                // The row's index in its table's default view is used as the binding position. This
                // assumes the detail controls are bound to the same table as the grid band the row
                // came from.
                var index = dr.Table.DefaultView.Cast<DataRowView>().Select(v => v.Row).ToList().IndexOf(dr);

                if (activeRow.Band.Index == 0)
                {
                    // Convert.ToBoolean throws InvalidCastException on DBNull, so these columns
                    // must hold values on every operation row.
                    bool isDisabled = Convert.ToBoolean(dr["IS_DISABLE"]);
                    // The flag is inverted. SetDisabled enables NEW and COPY only when accessEdit
                    // is false, i.e. when IS_USER_EDIT_ROW is true.
                    bool accessEditRow = !Convert.ToBoolean(dr["IS_USER_EDIT_ROW"]);

                    // Operation rows pass true here and entry rows pass false.
                    HideProvodTools(true);

                    KSGridRight.Visible = false;
                    ksPanel1.Visible = false;
                    ksPanelSumma.Visible = false;

                    ControlUtils.ChangeBindingPosition(textBoxOperation, index);

                    // The organization picker and the document-settings grid appear only for an
                    // editable type operation.
                    if (IsTypeOperation && !IsReadOnly)
                    {
                        int linkOperation = dr.FieldInt("LINK");
                        ChangeBindingPosition(ksCheckUseCB, index);
                        ksCheckUseCB.AutoSize = true;
                        //контрол отвечающий за выбор исполнителя
                        ksPanelOrganization.Visible = true;                        

                        ksGridNastrDoc.Visible = ksTabNastr.Visible = true;                        
                        ChangeBindingPosition(comboEditorOrganization, index);

                        int sys = dr.FieldInt("SYS1");

                        // SYS1 equal to 1 locks the checkbox; any other value, e.g. 0, leaves it
                        // enabled.
                        ksCheckUseCB.Enabled = (sys != 1);
                        comboEditorOrganization.Enabled = Convert.ToBoolean(dr["SHOW_ALL"]);

                        ksPanel3.Visible = true;

                        // After the form has been shown, the document-include grid is rebound at
                        // once and the pending link is cleared to 0. Before that, the link is only
                        // kept in m_linkOperation.
                        if (m_shown)
                        {
                            BindGridDocInclude(linkOperation);
                            m_linkOperation = 0;
                        }
                        else m_linkOperation = linkOperation;
                    }
                    else ksPanel3.Visible = true;

                    ksPanel2.Visible = true;
                    // COPY is offered only on operation rows in edit mode; entry rows hide it
                    // further down.
                    ToolbarLeft.Tools["COPY"].SharedProps.Visible = !IsReadOnly;
                    // These values are kept so ConfigureGridDocInclude can reapply the same state
                    // later.
                    m_disabledOperation = isDisabled;
                    m_accessEditRow = accessEditRow;
                    SetDisabled(isDisabled, accessEditRow);
                }
                else
                {
                    // An entry has no enable flags of its own; it inherits them from the operation
                    // it belongs to.
                    var parentRow = GridUtils.GetDataRow(activeRow.ParentRow);
                    bool isDisabled = Convert.ToBoolean(parentRow["IS_DISABLE"]);
                    bool accessEditRow = !Convert.ToBoolean(parentRow["IS_USER_EDIT_ROW"]);

                    var isKsuD = false;
                    var isKsuK = false;
                    var isIndateD = false;
                    var isIndateK = false;
                    // Each non-null account link is looked up in ACCOUNTS. Select with no match
                    // returns an empty array, so [0] would throw IndexOutOfRangeException. The
                    // link value is concatenated straight into the filter expression.
                    if (!(dr["D_ACCOUNT"] is DBNull))
                    {
                        var accountD = Data.Tables["ACCOUNTS"].Select("LINK=" + dr["D_ACCOUNT"])[0];
                        isKsuD = Convert.ToBoolean(accountD["KSU"]);
                        Convert.ToBoolean(accountD["P_EKR"]);
                        isIndateD = Convert.ToBoolean(accountD["AP_INDATE"]);
                    }
                    if (!(dr["K_ACCOUNT"] is DBNull))
                    {
                        var accountK = Data.Tables["ACCOUNTS"].Select("LINK=" + dr["K_ACCOUNT"])[0];
                        isKsuK = Convert.ToBoolean(accountK["KSU"]);
                        Convert.ToBoolean(accountK["P_EKR"]);
                        isIndateK = Convert.ToBoolean(accountK["AP_INDATE"]);
                    }
                    // The quantity panel shows when either side's account has KSU set; e.g. debit
                    // false and credit true gives true.
                    var flag = isKsuD;
                    if (!flag) flag = isKsuK;

                    if (IsTypeOperation && !IsReadOnly)
                    {
                        ksGridNastrDoc.Visible = ksPanelOrganization.Visible = false;
                        ksTabNastr.Visible = false;
                    }

                    HideProvodTools(false);

                    ksPanel3.Visible = false;

                    // Restricts the analytics view to the entry's LINK_G2; a value of 15 gives the
                    // filter "LINK_G2=15".
                    Data.Tables["ANALYTICS"].DefaultView.RowFilter = "LINK_G2=" + dr["LINK_G2"];

                    KSGridRight.Visible = true;
                    ksPanel1.Visible = true;
                    ksPanel2.Visible = false;
                    ksPanelSumma.Visible = true;

                    // All entry detail controls move to the same index, so they show one entry
                    // together.
                    ChangeBindingPosition(textBoxDT, index);
                    ChangeBindingPosition(textBoxKT, index);
                    ChangeBindingPosition(textBoxHozOperation, index);
                    ChangeBindingPosition(textBoxNote, index);
                    ChangeBindingPosition(textBoxSumma, index);
                    ChangeBindingPosition(labelJournal, index);
                    ChangeBindingPosition(textBoxCount, index);
                    ChangeBindingPosition(textBoxPrice, index);
                    ChangeBindingPosition(dateDt, index);
                    ChangeBindingPosition(dateKt, index);

                    // The try/finally makes sure EndUpdate runs on ksPanelSumma even if a step
                    // inside throws.
                    ControlUtils.BeginUpdate(ksPanelSumma);

                    try
                    {
                        ksPanelCount.Visible = flag;
                        KSGridRight.UltraGrid.Rows.GetAllNonGroupByRows().FirstOrDefault(r => (string) r.GetCellValue("AP_CODE") == "EKR"
                            && (byte) r.GetCellValue("DB_KR1") == 0);
                        KSGridRight.UltraGrid.Rows.GetAllNonGroupByRows().FirstOrDefault(r => (string) r.GetCellValue("AP_CODE") == "EKR" && (byte) r.GetCellValue("DB_KR1") == 1);
                        // REV and COMM become editable only when the parent operation is enabled.
                        if (!isDisabled)
                        {
                            SetColumnEditable(KSGridRight, "REV");
                            SetColumnEditable(KSGridRight, "COMM");
                        }

                        // The date panel appears if either account needs an input date
                        // (AP_INDATE).
                        if (isIndateD | isIndateK)
                            ksPanelDateDt.Visible = true;
                        else ksPanelDateDt.Visible = false;
                        ksLabel24.Visible = isIndateD;
                        dateDt.Visible = isIndateD;

                        // When only the credit date is needed, its label and picker move into the
                        // debit slot so no gap is left. Otherwise they go back to the positions
                        // saved in Draw. For example, debit false and credit true moves them.
                        if (!isIndateD & isIndateK)
                        {
                            ksLabel26.Location = ksLabel24.Location;
                            dateKt.Location = dateDt.Location;                            
                        }
                        else
                        {
                            ksLabel26.Location = m_labelLocation;
                            dateKt.Location = m_dateLocation;
                            
                        }
                        ksLabel26.Visible = isIndateK;
                        dateKt.Visible = isIndateK;
                    }
                    finally
                    {
                        ControlUtils.EndUpdate(ksPanelSumma);
                    }

                    ToolbarLeft.Tools["COPY"].SharedProps.Visible = false;

                    // Columns are sized after the analytics filter is applied, so widths fit the
                    // rows now visible.
                    GridUtils2.AutoSizeColumnsByTextLength(KSGridRight.UltraGrid.DisplayLayout.Bands[0], true, true);

                    m_disabledOperation = isDisabled;
                    m_accessEditRow = accessEditRow;
                    SetDisabled(isDisabled, accessEditRow);
                }
            }
            else
            {
                // No data row is selected, so every right-hand panel and grid is hidden.
                ToolbarRight.Visible = false;
                KSGridRight.Visible = false;
                ksGridNastrDoc.Visible = false;
                ksTabNastr.Visible = false;
                ksPanel1.Visible = false;
                ksPanel2.Visible = false;
                ksPanelSumma.Visible = false;
                ksPanelOrganization.Visible = false;
                ksPanel3.Visible = false;
            }
        }

        /// <summary>
        /// Only the control's first binding is used. If that binding has no manager yet, the
        /// manager is fetched from BindingContext by data source and member. Controls with no
        /// bindings or no context are skipped. For a KSTextBox2 with a schema, the position is also
        /// stored as its default. A suspended manager is resumed so the control shows the new row.
        /// </summary>
        private void ChangeBindingPosition(Control control, int position)
        {
            if (control.DataBindings.Count == 0 || control.BindingContext == null) return;

            var binding = control.DataBindings[0];
            var manager = binding.BindingManagerBase ??
                          control.BindingContext[binding.DataSource, binding.BindingMemberInfo.BindingMember];

            manager.Position = position;

            if (control is KSTextBox2 && ((KSTextBox2) control).Schema != null)
                ((KSTextBox2) control).Schema.DefaultBindingPosition = position;

            if (manager.IsBindingSuspended) manager.ResumeBinding();
        }

        public override void Draw(IViewState viewState)
        {
            // Sizes the grandparent container to its own parent's width minus 12 pixels; this
            // needs three parent levels to exist.
            this.Parent.Parent.Width = this.Parent.Parent.Parent.Width - 12;
            m_viewState = viewState;

            // Macro arguments are taken only when the view state is a MacrosViewState.
            if (m_viewState is MacrosViewState macrosViewState)
                m_dictionaryArguments = macrosViewState.DictionaryArguments;
            
            Configure();

            {
                UltraGrid grid = KSGridLeft.UltraGrid;

                // The code below uses Bands[1], so OPERATIONS must supply a child relation that
                // forms the entry band.
                grid.DataSource = Data.Tables["OPERATIONS"];

                GridUtils.SetColumnProperties(grid, false, true);
                
                if (!IsReadOnly)
                {
                    // The check columns in both bands are added only when the view is editable.
                    GridUtils2.AddCheckedColumn(grid, 0);
                    GridUtils2.AddCheckedColumn(grid, 1);
                }
                
                grid.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
                grid.DisplayLayout.Bands[0].ColHeadersVisible = false;
                grid.DisplayLayout.Bands[1].ColHeadersVisible = false;
                // Row filtering in the entry band applies across all its rows rather than per
                // parent island.
                grid.DisplayLayout.Bands[1].Override.RowFilterMode = RowFilterMode.AllRowsInBand;
                grid.DisplayLayout.Bands[1].Override.HeaderPlacement = HeaderPlacement.FixedOnTop;
                
                // The band-0 schema lists only CHECKED and NAME_OPER; the band-1 schema lists
                // CHECKED, the debit and credit codes, and SUMMA.
                GridUtils2.ApplyVisualSchema(grid.DisplayLayout, new Dictionary<string, string>
                {
                    {"CHECKED", string.Empty},
                    {"NAME_OPER", "Операция"}
                }, 0);
                GridUtils2.ApplyVisualSchema(grid.DisplayLayout, new Dictionary<string, string>
                {
                    {"CHECKED", string.Empty},
                    {"D_ACCT_CODE", "ДТ"},
                    {"K_ACCT_CODE", "КТ"},
                    {"SUMMA", "Сумма"}
                }, 1);

                // SUMMA input is masked to two decimal places.
                GridUtils.SetMaskInput(grid.DisplayLayout.Bands[1].Columns["SUMMA"], "0.00");
            }

            // The right grid is bound to the table at index 2, by position rather than by name.
            KSGridRight.UltraGrid.DataSource = Data.Tables[2];

            GridUtils.SetColumnProperties(KSGridRight.UltraGrid, false, true);

            // REV and COMM are in the schema only for type operations. SetColumnEditable checks
            // that a column exists, so the calls below do nothing when they are absent.
            if (IsTypeOperation)
            {
                GridUtils2.ApplyVisualSchema(KSGridRight.UltraGrid.DisplayLayout, new Dictionary<string, string>
                {
                    {"DB_KR", string.Empty},
                    {"AP_NAME", "Аналитика"},
                    {"DIC_CODE", "Код признака"},
                    {"DIC_NAME", "Расшифровка"},
                    {"REV", "Инверсия"},
                    {"COMM", "Включить в комментарий"}
                }, 0);

                GridUtils2.SetParamCheckedColumn(KSGridRight.UltraGrid.DisplayLayout.Bands[0].Columns["REV"], 120);
                GridUtils2.SetParamCheckedColumn(KSGridRight.UltraGrid.DisplayLayout.Bands[0].Columns["COMM"], 250);
            }
            else
                GridUtils2.ApplyVisualSchema(KSGridRight.UltraGrid.DisplayLayout, new Dictionary<string, string>
                {
                    {"DB_KR", string.Empty},
                    {"AP_NAME", "Аналитика"},
                    {"DIC_CODE", "Код признака"},
                    {"DIC_NAME", "Расшифровка"}
                }, 0);

            SetColumnEditable(KSGridRight, "DIC_CODE");
            SetColumnEditable(KSGridRight, "REV");
            SetColumnEditable(KSGridRight, "COMM");

            // Every analytics column shows a descending sort indicator.
            foreach (UltraGridColumn col in KSGridRight.UltraGrid.DisplayLayout.Bands[0].Columns)
                col.SortIndicator = SortIndicator.Descending;

            panelSelectable.Visible = IsSelect;

            // SetDisabled(true, true) gets past the read-only guard in SetDisabled, because that
            // guard only skips calls where disabled is false.
            if (IsReadOnly)
            {
                ToolbarRight.Enabled = false;
                ToolbarRight.Visible = false;
                SetDisabled(true, true);
            }

            FormUtils.SetPlatformSpecificFont(this);

            base.Draw(viewState);

            // Saved after base.Draw so ShowRightPart can restore these positions after moving the
            // credit-date controls.
            m_labelLocation =  ksLabel26.Location ;
            m_dateLocation = dateKt.Location;

            // The copy table is rebuilt on every Draw from the current OPERATIONS rows.
            CopyOpertain();
        }

        /// <summary>
        /// Takes operations whose upper-cased name contains "- КОПИЯ" and groups them by the text
        /// before the first "КОПИЯ". For each group it keeps the row with the largest number inside
        /// "копия(N)". The regex is case-insensitive and captures only the digits between "копия("
        /// and ")". A name without a number ranks 0. For example, "Оплата - копия(2)" and "Оплата -
        /// копия(5)" keep the second.
        /// </summary>
        private void CopyOpertain()
        {
            DataTable table = Data.Tables["OPERATIONS"];
            var regexObj = new Regex(@"(?<=копия\()(\d+)(?=\))", RegexOptions.IgnoreCase);
            var unUserOperations =
                    from r in table.Rows.OfType<DataRow>().Where(r => r["Name_oper"].ToString().ToUpper().Contains("- КОПИЯ"))
                    let upperName = r["Name_oper"].ToString().ToUpper()
                    group r by (upperName.Length > 0 ? upperName.Substring(0, upperName.IndexOf("КОПИЯ")) : "") into g
                    select g.OrderByDescending(r =>
                    {
                        var matchResult = regexObj.Match(r["Name_oper"].ToString());
                        var mark = 0;
                        if (!matchResult.Success)
                            return 0;
                        if (!int.TryParse(matchResult.Value, out mark))
                            return 0;
                        return mark;
                    }).First();

            // The result has one row per group: NAME_OPER holds the base name and COUNT holds the
            // highest copy number.
            m_copyTable = new DataTable("COPYTABLE");
            DataColumn column = new DataColumn("NAME_OPER");
            column.ColumnName = "NAME_OPER";
            column.DataType = typeof(string);
            m_copyTable.Columns.Add(column);
            DataColumn columnn = new DataColumn("COUNT");
            columnn.ColumnName = "COUNT";
            columnn.DataType = typeof(int);
            m_copyTable.Columns.Add(columnn);
            foreach (DataRow row in unUserOperations)
            {
                var newRow = m_copyTable.NewRow();
                var Name = row["NAME_OPER"].ToString().ToUpper();
                var searchedValue = "";
                if (Name.Length > 0)
                {
                    // The base name is the trimmed text before " - КОПИЯ" or "- КОПИЯ"; "ОПЛАТА -
                    // КОПИЯ(5)" gives "ОПЛАТА" with COUNT 5. If the marker starts at index 0, the
                    // whole name is kept.
                    var tempIndex = Name.IndexOf(" - КОПИЯ");
                    if (tempIndex < 0)
                        tempIndex = Name.IndexOf("- КОПИЯ");
                    if (tempIndex > 0)
                        searchedValue = Name.Substring(0, tempIndex).Trim();
                    else
                        searchedValue = Name;
                }

                newRow["NAME_OPER"] = searchedValue;
                var matchResult = regexObj.Match(row["Name_oper"].ToString());
                var mark = 0;
                var marker = matchResult.Success ? (int.TryParse(matchResult.Value, out mark)? mark : 0) : 0;
                newRow["COUNT"] = marker;
                m_copyTable.Rows.Add(newRow);
            }

            // Marks the rows as Unchanged so the table starts with no pending changes.
            m_copyTable.AcceptChanges();
        }

        private void SetDisabled(bool disabled, bool accessEdit)
        {
            // In read-only mode only disabling calls go through; a call that would enable is
            // ignored.
            if (IsReadOnly && !disabled) return;

            foreach (var c in ControlUtils.FindControls(this, c => c is Core.Views.Controls.IKSControl))
            {
                var control = (Core.Views.Controls.IKSControl) c;
                // Every IKSControl gets the same ReadOnly state. Text boxes also toggle their
                // buttons, and grids have their column properties reset.
                control.ReadOnly = disabled;

                var tb = control as KSTextBox2;
                tb?.DisableControlButtons(disabled);

                if (control is KSGrid2 grid)
                    GridUtils.SetColumnProperties(grid.UltraGrid, false, disabled, false);
            }

            ToolbarRight.Enabled = !disabled;
            ToolbarLeft.Tools["DELETE"].SharedProps.Enabled = !disabled;
            // NEW and COPY follow only accessEdit, independent of whether the operation is
            // disabled.
            ToolbarLeft.Tools["NEW"].SharedProps.Enabled = !accessEdit;
            ToolbarLeft.Tools["COPY"].SharedProps.Enabled = !accessEdit;

            // Runs after the grids' column properties were reset above, to make the editable
            // columns editable again.
            if (!disabled)
            {
                SetColumnEditable(KSGridRight, "DIC_CODE");
                SetColumnEditable(KSGridRight, "REV");
                SetColumnEditable(KSGridRight, "COMM");

                // The INCLUDE columns of the document and department grids are editable only for a
                // type operation in edit mode.
                if (IsTypeOperation && !IsReadOnly)
                {
                    SetColumnEditable(ksGridNastrDoc, "INCLUDE");
                    SetColumnEditable(ksGridDep, "INCLUDE");
                }
            }
        }

        /// <summary>
        /// Looks only at band 0 and silently skips a missing column. It sets cells to allow editing
        /// and to enter edit mode on click.
        /// </summary>
        private void SetColumnEditable(KSGrid2 grid, string columnName)
        {
            if (grid.UltraGrid.DisplayLayout.Bands[0].Columns.Exists(columnName))
            {
                grid.UltraGrid.DisplayLayout.Bands[0].Columns[columnName].CellActivation = Activation.AllowEdit;
                grid.UltraGrid.DisplayLayout.Bands[0].Columns[columnName].CellClickAction = CellClickAction.Edit;
            }
        }

        /// <summary>
        /// Collapses the grid and expands the first operation. It then activates that operation's
        /// first entry if it has one, or the operation itself. An empty grid leaves the active row
        /// as it was.
        /// </summary>
        private void ExpandFirstProvod()
        {
            UltraGrid grid = KSGridLeft.UltraGrid;

            GridUtils.CollapseAll(grid);

            if (grid.Rows.Count > 0)
                grid.Rows[0].ExpandAll();

            if (grid.Rows.Count > 0)
            {
                if (grid.Rows[0].ChildBands.Count > 0 && grid.Rows[0].ChildBands[0].Rows.Count > 0)
                    grid.ActiveRow = grid.Rows[0].ChildBands[0].Rows[0];
                else grid.ActiveRow = grid.Rows[0];
            }
        }

        /// <summary>
        /// Runs only for an editable type operation. The grid profile key is the document's
        /// ObjectCode plus "_TYPE_OPER", e.g. "DOC" gives "DOC_TYPE_OPER". The cast throws if
        /// Identifier is not a DocumentIdentifier. The profile is loaded first, then column
        /// properties and the schema are applied over it.
        /// </summary>
        private void ConfigureGridDocInclude()
        {
            if (IsTypeOperation && !IsReadOnly)
            {
                var gridSettingsDocInclude = ksGridNastrDoc.UltraGrid;

                GridUtils.LoadProfile(ksGridNastrDoc.UltraGrid, string.Format("{0}_{1}",
                    ((Core.DomainObjects.OutcomeIdentifiers.DocumentIdentifier) Identifier).ObjectCode, "TYPE_OPER"));

                GridUtils.SetColumnProperties(gridSettingsDocInclude, false, true);
                GridUtils.SetAppearance(gridSettingsDocInclude, 0);

                GridUtils2.ApplyVisualSchema(gridSettingsDocInclude.DisplayLayout, new Dictionary<string, string>
                {
                    {"INCLUDE", "М"},
                    {"NAME", "Документ"}
                }, 0);

                // INCLUDE becomes a fixed 30-pixel checkbox column that cannot be filtered and is
                // left out of the column chooser.
                var buttonCol = gridSettingsDocInclude.DisplayLayout.Bands[0].Columns["INCLUDE"];
                buttonCol.Style = ColumnStyle.CheckBox;
                SetColumnEditable(ksGridNastrDoc, "INCLUDE");
                buttonCol.Width = 30;
                buttonCol.AllowRowFiltering = DefaultableBoolean.False;
                buttonCol.LockedWidth = true;
                buttonCol.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
                buttonCol.Header.FixedHeaderIndicator = FixedHeaderIndicator.None;

                var col_Name = gridSettingsDocInclude.DisplayLayout.Bands[0].Columns["NAME"];
                // NAME is widened to at least 600 pixels; a wider saved width is kept.
                if (col_Name.Width < 600) col_Name.Width = 600;

                m_docIncConfigured = true;

                ksGridNastrDoc.UltraGrid.CellChange +=
                    gridSettingsDoc_CellChange;

                // Reapplies the state last stored by ShowRightPart so the newly configured INCLUDE
                // column follows it.
                SetDisabled(m_disabledOperation, m_accessEditRow);
            }
        }
    }
}
