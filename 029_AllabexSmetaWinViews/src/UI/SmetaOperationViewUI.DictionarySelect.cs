/*
 * Handles the editing side of a document view that has two grids. On the left are operations and
 * on the right are their postings. When a column changes in one of two sets of include rows, the
 * row is flagged with UPD and its copy in the DOC_INCLUDE_SV or DEP_INCLUDE_SV table is rebuilt.
 * When Enter or a double-click lands on a posting's DIC_CODE cell, DictionarySelect collects the
 * account, side and department from the parent rows. AnalyticSelect then turns the row's analytic
 * code into a dictionary function name, field list and filter, and returns DictionaryArguments for
 * DictionaryCallEventHandler. The shared NeedDictionaryCall flag on KSGridRight must be set before
 * a selection and is cleared once arguments are built. Row colouring, data binding and row
 * activation handlers complete the grid wiring.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Allabex.Core.Data;
using Allabex.Core.DomainControllers;
using Allabex.Core.DomainModels;
using Allabex.Core.DomainModels.Dictionary;
using Allabex.Core.DomainModels.Documents;
using Allabex.Core.DomainObjects;
using Allabex.Core.Views.Events;
using Allabex.Core.Views.UI.Abstract;
using Allabex.Core.WinViews.KSControls;
using Allabex.Core.WinViews.Resources;
using Allabex.Core.WinViews.UI;
using Allabex.Core.WinViews.Utils;
using Allabex.Smeta.DomainModels.Operations;
using Allabex.Smeta.Utils;
using Allabex.Smeta.Views.Events;
using Allabex.Smeta.Views.UI;
using Allabex.Smeta.WinViews.KSControls;
using Allabex.Smeta.WinViews.Resources;
using Allabex.Smeta.WinViews.Utils;
using Allabex.Utilities;
using Allabex.Core.Utils;
using CYMENEX.Data;

// ReSharper disable CheckNamespace
namespace Allabex.Smeta.WinViews.UI
{
    /// <summary>
    /// Визуальный элемент управления представления операции
    /// </summary>
    public partial class SmetaOperationViewUI : BaseDocumentEditView, ISmetaOperationView
    {
        #region

        /// <summary>Реакция на изменение поля (включение в док)</summary>
        private void OnColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            // Runs before any early return, so every column change marks the view as edited, even
            // when no mirror table exists.
            SetEditState();

            // UPD itself is skipped because assigning it raises this same event again. Without the
            // check the handler would keep re-entering itself.
            if (e.Row.Table.Columns.Contains("UPD") && !e.Column.ColumnName.Equals("UPD", StringComparison.OrdinalIgnoreCase))
            {
                e.Row["UPD"] = "1";
            }

            // Обработка создания таблиц с доп.проводками.
            if (!Data.Tables.Contains("DOC_INCLUDE_SV"))
            {
                // Without the mirror table there is nothing to keep in sync, so only the UPD flag
                // is set.
                return;
            }

            DataTable docInclude = Data.Tables["DOC_INCLUDE_SV"];

            // Collects every mirror row with the same OPERATION as the edited row, so the old copy
            // is replaced rather than duplicated.
            IEnumerable<DataRow> filteredRows = docInclude.AsEnumerable().Where(r => r.Field<int>("OPERATION") == e.Row.FieldInt("OPERATION"));

            // ToList takes a snapshot first, because removing rows while the lazy query is still
            // running would break its enumeration.
            foreach (DataRow filteredRow in filteredRows.ToList())
            {
                docInclude.Rows.Remove(filteredRow);
            }

            // A row whose OPERATION is negative and whose INCLUDE is 0 is only removed. For
            // example, OPERATION -3 with INCLUDE 0 leaves no copy, while OPERATION -3 with INCLUDE
            // 1 gets a fresh one.
            if (e.Row.FieldInt("OPERATION") < 0 && e.Row.FieldInt("INCLUDE") == 0)
            {
                return;
            }

            var newDocInc = docInclude.NewRow();
            // The new mirror row takes the edited row's current values, including the UPD value
            // set above.
            DataUtilities.CopyValues(newDocInc, e.Row);
            docInclude.Rows.Add(newDocInc);
            // AcceptChanges leaves the added copy in the Unchanged state instead of Added, so the
            // mirror shows no pending changes.
            docInclude.AcceptChanges();
        }

        ///<summary>Реакция на изменение поля (включение в доп.проводку)</summary>
        private void OnColumnChangedDep(object sender, DataColumnChangeEventArgs e)
        {
            // Same flow as OnColumnChanged, but the copy is kept in DEP_INCLUDE_SV instead of
            // DOC_INCLUDE_SV.
            SetEditState();

            if (e.Row.Table.Columns.Contains("UPD") && !e.Column.ColumnName.Equals("UPD", StringComparison.OrdinalIgnoreCase))
            {
                e.Row["UPD"] = "1";
            }

            //Обработка создания таблиц с доп.проводками.
            if (!Data.Tables.Contains("DEP_INCLUDE_SV"))
            {
                return;
            }

            DataTable depInclude = Data.Tables["DEP_INCLUDE_SV"];

            IEnumerable<DataRow> filteredRows = depInclude.AsEnumerable().Where(r => r.Field<int>("OPERATION") == e.Row.FieldInt("OPERATION"));

            foreach (DataRow filteredRow in filteredRows.ToList())
            {
                depInclude.Rows.Remove(filteredRow);
            }

            // As in OnColumnChanged, a negative OPERATION with INCLUDE 0 only drops the old
            // copies.
            if (e.Row.FieldInt("OPERATION") < 0 && e.Row.FieldInt("INCLUDE") == 0)
            {
                return;
            }

            var newDocInc = depInclude.NewRow();
            DataUtilities.CopyValues(newDocInc, e.Row);
            depInclude.Rows.Add(newDocInc);
            depInclude.AcceptChanges();
        }

        ///<summary>Удаление таблицы с включением в доп.проводку.</summary>
        private void DeleteDocInclude(int linkOper)
        {
            // Per-operation tables in m_dataDocInc and m_dataDepInc are named by the link. The
            // invariant culture keeps the minus sign fixed, so -5 always becomes "-5".
            string linkOperStr = linkOper.ToString(CultureInfo.InvariantCulture);

            // Only negative links have tables to drop. A zero or positive link leaves both sets
            // untouched.
            if (linkOper < 0)
            {
                if (m_dataDocInc.Tables.Contains(linkOperStr))
                {
                    m_dataDocInc.Tables.Remove(linkOperStr);
                }
                if (m_dataDepInc.Tables.Contains(linkOperStr))
                {
                    m_dataDepInc.Tables.Remove(linkOperStr);
                }
            }
        }

        ///<summary>Обработка нажатия клавиши 'Ввод'</summary>
        private void gridRight_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The cast assumes the handler is attached only to UltraGrid controls.
            UltraGrid grid = (UltraGrid)sender;

            // Keys are ignored when no cell is active or when the active row is not a data row.
            if (grid.ActiveCell == null || !grid.ActiveCell.Row.IsDataRow)
            {
                return;
            }

            // Character code 5 with exactly Control held, and no other modifier, opens the
            // analytic. Handled stops the grid from also processing the key.
            if (e.KeyChar == 5 && ModifierKeys == Keys.Control)
            {
                OpenAnalytic();
                e.Handled = true;
                return;
            }

            // Any key other than Enter is left to the grid.
            if (e.KeyChar != '\r')
            {
                return;
            }


            // The first Enter only puts an editable cell into edit mode. The dictionary is called
            // on the next Enter, or at once for a cell that cannot enter edit mode.
            if (grid.ActiveCell.CanEnterEditMode && !grid.ActiveCell.IsInEditMode)
            {
                grid.PerformAction(UltraGridAction.EnterEditMode);
                return;
            }

            // DictionarySelect returns false at once unless this flag is set.
            KSGridRight.NeedDictionaryCall = true;

            // A successful call clears the flag here. The early false returns in DictionarySelect
            // leave it set.
            if (DictionarySelect(grid.ActiveCell, ControlState.SinglePick))
            {
                KSGridRight.NeedDictionaryCall = false;
            }

            // Painting is suspended while edit mode is left, so the grid redraws once at
            // EndUpdate.
            grid.BeginUpdate();

            // AnalyticSelect may already have left edit mode, so the action runs only if the grid
            // is still editing.
            if ((grid.CurrentState & UltraGridState.InEdit) == UltraGridState.InEdit)
            {
                grid.PerformAction(UltraGridAction.ExitEditMode);
            }
            grid.EndUpdate();
        }

        ///<summary>Определение необходимости вызова справочника</summary>
        private static bool IsAllowDictionSelect(UltraGridCell cell)
        {
            // Used by AnalyticSelect when checkAllowSelect is true. Only data cells in the
            // DIC_CODE column, in any letter case, that are not ActivateOnly may open a
            // dictionary.
            return cell != null && cell.Row.IsDataRow &&
                     cell.Column.Key.Equals("DIC_CODE", StringComparison.OrdinalIgnoreCase) &&
                     cell.Activation != Activation.ActivateOnly;
        }

        private bool DictionarySelect(UltraGridCell cell, ControlState controlState)
        {
            // An empty link is passed through to DictionaryArguments.Link.
            return DictionarySelect(cell, controlState, string.Empty);
        }

        private bool DictionarySelect(UltraGridCell cell, ControlState controlState, string link)
        {
            // No selection happens without a cell, in a read-only view, without a prior request
            // through NeedDictionaryCall, or when the whole column is ActivateOnly.
            if (cell == null || IsReadOnly || !KSGridRight.NeedDictionaryCall ||
               cell.Column.CellActivation == Activation.ActivateOnly)
            {
                return false;
            }

            DataRow provRow = GridUtils.GetDataRow(cell.Row);

            if (provRow == null)
            {
                return false;
            }

            // A DB_KR value of "Кт" takes the K_ACCOUNT and K_ACCT_CODE columns of the operation.
            // Any other value takes D_ACCOUNT and D_ACCT_CODE.
            bool isKt = provRow["DB_KR"].Equals("Кт");
            // The PROVOD relation leads from the posting to its operation row, and the OPERATIONS
            // relation leads on to the row holding link_dep.
            DataRow operationRow = provRow.GetParentRow("PROVOD");
            object accLink = operationRow[isKt ? "K_ACCOUNT" : "D_ACCOUNT"];
            var accCode = operationRow[isKt ? "K_ACCT_CODE" : "D_ACCT_CODE"].ToString().Trim();
            string dep = operationRow.GetParentRow("OPERATIONS")["link_dep"].ToString();
            // The GetDate view event is raised with null arguments before m_dateDoc is passed on
            // below.
            ViewEventUtils.Fire<ISmetaOperationView, EventArgs>(GetDate, this, null);

            // The flag is cleared here, so every return from this point on leaves it false.
            KSGridRight.NeedDictionaryCall = false;
            // An empty or DBNull department becomes "0", so int.Parse below receives a number.
            if (Utilities.Utils.IsDBNullOrEmpty(dep))
            {
                dep = "0";
            }

            // The settings row is the first ACCOUNTS row whose LINK equals the account link.
            // Select must find at least one such row for the index to succeed.
            DictionaryArguments args = AnalyticSelect("ANALYTICS", cell, controlState, KSGridRight, Identifier.DepLink, m_schemaSelect, this, null, null, null, accLink, accCode, Data.Tables["ACCOUNTS"].Select("LINK=" + accLink)[0], true, int.Parse(Identifier.Link), link, Identifier.ObjectCode, int.Parse(dep), m_dateDoc);

            // A null result means AnalyticSelect refused the cell, so the dictionary handler is
            // not called.
            if (args == null)
            {
                return false;
            }

            DictionaryCallEventHandler(null, args);
            return true;
        }

        ///<summary>Вызов справочника аналитических признаков</summary>
        public static DictionaryArguments AnalyticSelect(string tableName, UltraGridCell cell, ControlState controlState, KSGrid2 ksGrid, int depLink, ControlSchema2 schemaSelect, IView view, string docFields, string dictCode, string apCode, object accountLink, string accountCode, DataRow settingRow, bool checkAllowSelect, int docLink, string link, string objCode, int rowOperLinkDep, string dateDoc)
        {
            // All changes below are made on a clone of schemaSelect instead of the passed schema
            // object.
            var schema = (ControlSchema2)schemaSelect.Clone();

            if (cell == null)
            {
                return null;
            }

            // When checking is requested, a cell outside DIC_CODE also clears the grid's flag
            // before null is returned.
            if (checkAllowSelect && !IsAllowDictionSelect(cell))
            {
                ksGrid.NeedDictionaryCall = false;
                return null;
            }

            // For the SHABLON_DOCUMENTS_PROV object code, the department of the operation row
            // replaces depLink.
            if (objCode == "SHABLON_DOCUMENTS_PROV")
            {
                depLink = rowOperLinkDep;
            }

            // A null dictCode, docFields or apCode is taken from the row or from a default. Values
            // passed in explicitly are kept.
            if (dictCode == null)
            {
                dictCode = cell.Row.GetCellValue("OBJ_CODE").ToString();
            }

            if (docFields == null)
            {
                docFields = "DIC_LINK,DIC_CODE,DIC_NAME";
            }

            if (apCode == null)
            {
                apCode = cell.Row.GetCellValue("AP_CODE").ToString();
            }

            // Upper-casing lets "kau" and "KAU" reach the same switch case.
            apCode = apCode.ToUpper();

            // Defaults are the getDictSV function with a single @cWhere parameter. Each case below
            // may replace the name, the parameter names, the values or the dictionary code.
            FunctionsFunction function = schema.ControlDictionaryMethod.Items[0];
            var dataRow = GridUtils.GetDataRow(cell.Row);
            string paramNames = "@cWhere";
            object[] paramValues = null;

            function.Name = "getDictSV";
            int settCashFlow;
            switch (apCode)
            {
                case "TMC":
                    dictCode = "DICT_TMC";
                    break;

                // When the settings row has P_EKR true, the list is filtered by the account link
                // through @iAcc. Otherwise a where clause is built.
                case "EKR":
                    if (!Utilities.Utils.IsNullOrDBNullOrEmpty(settingRow) && Convert.ToBoolean(settingRow["P_EKR"]))
                    {
                        paramNames = "@iAcc";
                        paramValues = new[] { accountLink };
                    }
                    else
                    {
                        settCashFlow = 0;
                        if (!Utilities.Utils.IsNullOrDBNullOrEmpty(settingRow) && settingRow.Table.Columns.Contains("P_KASSA"))
                            settCashFlow = Utilities.Utils.ConvertToInt(settingRow["P_KASSA"]);

                        if (settCashFlow == 1)
                        {
                            // SQL gives AND priority over OR, so this reads as follows. If the
                            // account has S_ACCOUNTS_SGU rows, only linked entries with IS_EKR are
                            // kept. Otherwise every entry with IS_EKR is kept.
                            paramValues = new object[] { string.Format("EXISTS (SELECT 1 FROM dbo.S_ACCOUNTS_SGU WHERE ACCOUNT = {0})", accountLink) +
                                string.Format(" AND EXISTS (SELECT 1 FROM dbo.S_ACCOUNTS_SGU WHERE ACCOUNT = {0} AND LINK_SGU = DOC.LINK AND DOC.IS_EKR = 1) ", accountLink) +
                                string.Format(" OR NOT EXISTS (SELECT 1 FROM dbo.S_ACCOUNTS_SGU WHERE ACCOUNT = {0}) AND DOC.IS_EKR = 1", accountLink) };
                        }
                        else
                        {
                            paramValues = new object[] { "DOC.IS_EKR=1" };
                        }
                    }
                    break;

                case "DEP":
                    dictCode = "DEPARTMENTS_CORR_G";
                    break;

                // The cell text is sent as @DocNumber only when the call is not a double-click and
                // the text is not empty.
                case "AP1":
                    function.Name = "FindDocOsnov";
                    if (controlState != ControlState.DoubleClick && !Utilities.Utils.IsNullOrEmpty(cell.Text))
                    {
                        paramNames = "@DEP_LINK,@DOC_LINK,@DocNumber";
                        paramValues = new object[] { depLink, docLink, cell.Text };
                    }
                    else
                    {
                        paramNames = "@DEP_LINK,@DOC_LINK";
                        paramValues = new object[] { depLink, docLink };
                    }

                    if (view is SmetaOperationViewUI)
                    {
                        // Looks for the DEP analytic on the same LINK_G2 and DB_KR1. For LINK_G2 7
                        // and DB_KR1 1 the filter is "LINK_G2=7 AND DB_KR1=1 AND AP_CODE='DEP'".
                        DataRow[] linkG2Dep = dataRow.Table.Select(string.Format("LINK_G2={0} AND DB_KR1={1} AND AP_CODE='{2}'", dataRow["LINK_G2"], dataRow["DB_KR1"], "DEP"));
                        // Only a single match with a non-zero DIC_LINK adds @iCORR_LINK. With none
                        // or several matches, the two or three base parameters are kept.
                        if (linkG2Dep.Length == 1 && !Utilities.Utils.IsNullOrDBNullOrEmpty(linkG2Dep[0]["DIC_LINK"]) && Convert.ToInt32(linkG2Dep[0]["DIC_LINK"]) != 0)
                        {
                            paramNames += ",@iCORR_LINK";
                            paramValues = paramValues.ToList().Concat(new object[] { Convert.ToInt32(linkG2Dep[0]["DIC_LINK"]) }).ToArray();
                        }
                    }
                    break;

                case "DEP_ACC":
                    // DEP_ACC adds its parameters to the function and leaves paramValues null, so
                    // paramNames is cleared further down.
                    var lParam = function.Param.ToList();

                    lParam.Add(new FunctionsFunctionParam { Name = "ParamNamesRight", Value = "@iDEP_LINK,@iDocMode" });
                    lParam.Add(new FunctionsFunctionParam { Name = "ParamValuesRight", ObjectValue = new object[] { depLink, "1" }, Value = string.Empty });
                    lParam.Add(new FunctionsFunctionParam { Name = "LinkToActivate", Value = "-2" });
                    function.Param = lParam.ToArray();
                    break;

                case "KAU":
                    if (view is ISmetaOperationView)
                    {
                        // The account condition has the same shape as the SGU filter, but uses
                        // S_ACCOUNTS_KAU. The second value feeds the @Mode parameter appended
                        // below.
                        paramValues = new object[] { string.Format("EXISTS (SELECT * FROM dbo.S_ACCOUNTS_KAU WHERE ACCOUNT = {0}) ", accountLink) +
                        string.Format(" AND EXISTS (SELECT * FROM dbo.S_ACCOUNTS_KAU WHERE ACCOUNT = {0} AND LINK_KAU = DOC.LINK) ", accountLink) +
                        string.Format(" OR NOT EXISTS (SELECT * FROM dbo.S_ACCOUNTS_KAU WHERE ACCOUNT = {0})", accountLink), "KAU" };
                        function.Name = "KbkKauFoSelect";
                        paramNames = paramNames + ",@Mode";
                        var kbkRows = dataRow.Table.Select(string.Format("LINK_G2={0} AND DB_KR1={1} AND AP_CODE='{2}'", dataRow["LINK_G2"], dataRow["DB_KR1"], "KBK"));
                        var funcParams = function.Param.ToList();

                        int intConvert;
                        funcParams.Add(new FunctionsFunctionParam
                                                        { Name = "ParamNamesFilter", Value = "KBK,SOURCE_CODE" });
                        // The first filter value is the KBK analytic's DIC_LINK when exactly one
                        // such row exists and parses as an integer. The second is the account
                        // code's first segment when the code has three segments and that segment
                        // is one character long. For example, "1.105.34" gives "1" and "105.34"
                        // gives DBNull.
                        funcParams.Add(new FunctionsFunctionParam
                        {
                            Name = "ParamValuesFilter", ObjectValue = new object[]
                                            {
                                                kbkRows.Length == 1 && !Utilities.Utils.IsNullOrDBNull(kbkRows[0]["DIC_LINK"]) &&
                                                int.TryParse(kbkRows[0]["DIC_LINK"].ToString(), out intConvert)
                                                ? intConvert : DBNull.Value, 
                                                accountCode != null && accountCode.Split('.').Length == 3 && accountCode.Split('.')[0].Length == 1 ? accountCode.Split('.')[0] : DBNull.Value
                                            }, Value = string.Empty
                        });
                        function.Param = funcParams.ToArray();
                    }
                    break;

                case "SGU":
                    if (view is ISmetaOperationView)
                    {
                        settCashFlow = 0;
                        if (settingRow.Table.Columns.Contains("P_KASSA"))
                            settCashFlow = Utilities.Utils.ConvertToInt(settingRow["P_KASSA"]);

                        var cashFilter = "";
                        // When the settings row has P_KASSA 1, IS_EKR is required in both branches
                        // of the account condition.
                        if (settCashFlow == 1)
                            cashFilter = " AND DOC.IS_EKR = 1 ";

                        paramValues = new object[] { string.Format("EXISTS (SELECT 1 FROM dbo.S_ACCOUNTS_SGU WHERE ACCOUNT = {0}) AND EXISTS (SELECT 1 FROM dbo.S_ACCOUNTS_SGU WHERE ACCOUNT = {0} AND LINK_SGU = DOC.LINK " + cashFilter +
                                                                           ") OR NOT EXISTS (SELECT 1 FROM dbo.S_ACCOUNTS_SGU WHERE ACCOUNT = {0})" + cashFilter, accountLink) };
                    }
                    break;

                case "KBK":
                    if (view is ISmetaOperationView)
                    {
                        object kbkType = settingRow["KBK_TYPE"];
                        // The bit test keeps entries whose TYPE bits all lie within KBK_TYPE. With
                        // KBK_TYPE 6, types 2, 4 and 6 pass and type 1 does not.
                        paramValues = new[] { string.Format("DOC.TYPE & {0} = DOC.TYPE", kbkType), "KBK", kbkType, depLink.ToString(CultureInfo.InvariantCulture) };
                        function.Name = "KbkKauFoSelect";
                        paramNames = paramNames + ",@Mode,@KbkType,@iDEP_LINK";
                        // As in KAU, but the cross filter is taken from the sibling KAU row
                        // instead of the KBK row.
                        var kauRows = dataRow.Table.Select(string.Format("LINK_G2={0} AND DB_KR1={1} AND AP_CODE='{2}'", dataRow["LINK_G2"], dataRow["DB_KR1"], "KAU"));
                        var funcParams = function.Param.ToList();

                        int intConvert;
                        funcParams.Add(new FunctionsFunctionParam { Name = "ParamNamesFilter", Value = "KAU,SOURCE_CODE" });
                        funcParams.Add(new FunctionsFunctionParam { Name = "ParamValuesFilter", ObjectValue = new object[]
                                        {
                                            kauRows.Length == 1 && !Utilities.Utils.IsNullOrDBNull(kauRows[0]["DIC_LINK"]) && 
                                            int.TryParse(kauRows[0]["DIC_LINK"].ToString(), out intConvert) ? intConvert : DBNull.Value, 
                                            accountCode != null && accountCode.Split('.').Length == 3 && accountCode.Split('.')[0].Length == 1 ? accountCode.Split('.')[0] : DBNull.Value
                                        }, Value = string.Empty });

                        function.Param = funcParams.ToArray();
                    }
                    break;

                // EMP and SUB both pass only the department link as @iDEP_LINK.
                case "EMP":
                    paramNames = "@iDEP_LINK";
                    paramValues = new object[] { depLink };
                    break;

                case "SUB":
                    paramNames = "@iDEP_LINK";
                    paramValues = new object[] { depLink };
                    break;
                case "INV":
                    if (view is ISmetaDoubleGridView)
                    {
                        // The double-grid view also returns COST and D_SUMMA. GetDictFields adds
                        // two COST source fields to match them.
                        docFields += ",COST,D_SUMMA";
                    }

                    var lParams = function.Param.ToList();
                    // MODE is found by name in any letter case and is set to "1" only for
                    // double-grid views.
                    var modeParam = lParams.OfType<FunctionsFunctionParam>().FirstOrDefault(r => r.Name.ToUpper() == "MODE");
                    lParams.Add(new FunctionsFunctionParam { Name = "ParamNamesRight", Value = "@iDEP_LINK" });
                    lParams.Add(new FunctionsFunctionParam { Name = "ParamValuesRight", ObjectValue = new object[] { depLink }, Value = string.Empty });

                    if (view is ISmetaDoubleGridView)
                    {
                        lParams.Add(new FunctionsFunctionParam { Name = "ParamNames", Value = "@iDEP_LINK" });
                        lParams.Add(new FunctionsFunctionParam { Name = "ParamValues", ObjectValue = new object[] { depLink }, Value = string.Empty });

                        if (modeParam != null)
                        {
                            modeParam.Value = "1";
                        }
                    }

                    function.Param = lParams.ToArray();
                    break;
                case "NOMEN":
                    break;
            }

            if (apCode == "NOMEN" || apCode == "INV") // функция фильтрации НОМЕНКЛАТУРЫ
            {
                if (accountCode != null)
                {
                    if (view is ISmetaOperationView || view is ISmetaDoubleGridView)
                    {
                        string strFiltr = string.Empty;
                        // The account mask is the second segment when the first segment is one
                        // character long, and otherwise the first segment of length 3. For
                        // example, "1.105.31" gives "105", "105.31" gives "105", and "10531" gives
                        // an empty string.
                        string accByMask = accountCode.Split('.').Length > 1 && accountCode.Split('.')[0].Length == 1 ?
                            accountCode.Split('.')[1] : accountCode.Split('.').FirstOrDefault(r => r.Length == 3);

                        accByMask = accByMask ?? string.Empty;

                        if(apCode == "NOMEN") // выбор справочника номенклатуры
                        {
                            // When the settings row has NOMEN_TYPE2 set to 1, the services
                            // dictionary is used with group 90000. This replaces the choice by
                            // mask.
                            if(settingRow != null && settingRow.Table.Columns.IndexOf("NOMEN_TYPE2") != -1 && Convert.ToInt32(settingRow["NOMEN_TYPE2"]) == 1)
                            {
                                strFiltr = "CODE_GRP = '90000'";
                                dictCode = "DICT_SERVICES";
                            }
                            else
                            {
                                switch (accByMask)
                                {
                                    case "105":
                                    case "108":
                                        dictCode = "DICT_MAT_CEN";
                                        break;
                                    case "201":
                                        // With the dots removed and the first character dropped,
                                        // "1.201.35" becomes "20135". That contains "20135", so
                                        // the money documents dictionary is chosen.
                                        if (accountCode.Replace(".", "").Substring(1).Contains("20135"))
                                        {
                                            dictCode = "DICT_MONEY_DOCUMENTS";
                                        }
                                        break;
                                }
                            }
                        }

                        // A group filter is added only for codes of eight characters. String
                        // containment also excludes an empty mask.
                        if(accountCode.Length == 8 && !"106,107".Contains(accByMask))
                        {
                            //фильтр на группы номенклатуры
                            if (!string.IsNullOrEmpty(strFiltr))
                            {
                                strFiltr = strFiltr + " OR ";
                            }

                            // Mask 104 covers several groups by pattern. Any other mask compares
                            // CODE_GRP to the dotless code minus its first character, so
                            // "1.105.31" gives "10531". Quotes are doubled for the SQL literal.
                            strFiltr += accByMask == "104"
                                ? "CODE_GRP LIKE '10[1,2,8]%' OR CODE_GRP LIKE '111%' "
                                : "CODE_GRP = '" + accountCode.Replace(".", "").Substring(1).Replace("'", "''") + "'";
                        }

                        if(!string.IsNullOrEmpty(strFiltr))
                        {
                            // A non-empty filter replaces any values set in the switch and is sent
                            // through the default @cWhere name.
                            paramValues = new object[] { strFiltr };
                        }
                    }
                }
            }

            if (paramValues == null)
            {
                // Without values, no parameter names are sent either.
                paramNames = string.Empty;
            }


            // Slots 0, 1, 2, 4 and 5 of function.Param are filled by position, so the function
            // needs at least six parameters. Parameters appended in the switch come after them.
            schema.DictionaryCode = function.Param[0].Value = dictCode;
            function.Param[1].Value = GetDictFields(apCode, view);
            function.Param[2].Value = docFields;
            function.Param[4].Value = paramNames;
            function.Param[5].Value = string.Empty;
            function.Param[5].ObjectValue = paramValues;
            schema.TableName = tableName;

            // The index is taken in the DataTable, which may differ from the row's position in the
            // grid.
            int rowIndex = dataRow.Table.Rows.IndexOf(dataRow);
            var grid = (UltraGrid)cell.Band.Layout.Grid;

            // Edit mode is left before the cell's value is read for ClearFlag and ControlText.
            if (cell.IsInEditMode)
            {
                ((UltraGrid)cell.Band.Layout.Grid).PerformAction(UltraGridAction.ExitEditMode);
            }

            // Column index, visible index and row count come from grid.ActiveCell rather than from
            // cell. The selection form is shown only for a double-click.
            var ar = new DictionaryArguments
            {
                ControlSchema = schema,
                ControlStateInfo = new ControlStateInfo
                {
                    RowIndex = rowIndex,
                    ColumnIndex = grid.ActiveCell.Column.Index,
                    VisibleRowIndex = grid.ActiveCell.Row.Index,
                    RowsCount = grid.Rows.Count,
                    State = controlState
                },
                ClearFlag = Utilities.Utils.IsNullOrDBNullOrEmpty(cell.Value),
                ShowSelectForm = (controlState == ControlState.DoubleClick),
                ControlText = Utilities.Utils.IsNullOrDBNullOrEmpty(cell.Value) ? null : cell.Value.ToString(),
                NeedValidate = true,
                Link = link
            };

            if (view is ISmetaOperationView)
            {
                // For operation views the object code becomes the column key, which is DIC_CODE
                // whenever the cell was checked.
                ar.ControlSchema.ObjectCode = cell.Column.Key;
            }

            // The flag is also cleared on success, so each selection needs a new request.
            ksGrid.NeedDictionaryCall = false;
            return ar;
        }

        /// <summary>
        /// Returns the three dictionary source fields for an analytic code, using LINK,CODE,NAME
        /// unless the code has its own set.
        /// </summary>
        public static string GetDictFields(string apCode, IView view)
        {
            string dictFields = @"LINK,CODE,NAME";

            switch (apCode.ToUpper())
            {
                case "AP1":
                    dictFields = @"LINK_DOC,NUMBER,VID_NAME";
                    break;

                case "DEP_ACC":
                    dictFields = @"LINK,CODE,ANAME";
                    break;

                case "EMP":
                    dictFields = @"LINK,TAB,FIO";
                    break;

                case "SUB":
                    dictFields = @"SUBDIV_LINK,CODE,NAME";
                    break;

                case "INV":
                    // The two extra COST fields pair with the COST and D_SUMMA fields that
                    // AnalyticSelect adds for the same view type.
                    if (view is ISmetaDoubleGridView)
                    {
                        dictFields += ",COST,COST";
                    }
                    break;
            }
            return dictFields;
        }

        ///<summary>Обработка двойного клика по ячейке</summary>
        private void gridRight_DoubleClickCell(object sender, DoubleClickCellEventArgs e)
        {
            // A double-click always requests the dictionary and, through the DoubleClick state,
            // shows the selection form.
            KSGridRight.NeedDictionaryCall = true;
            DictionarySelect(e.Cell, ControlState.DoubleClick);
        }

        private static void gridRight_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            if (e.Row == null || !e.Row.IsDataRow)
            {
                return;
            }
            // A DB_KR value of "Дт" gets ColorDt. Any other value, including an empty one, gets
            // ColorKt.
            e.Row.Appearance.BackColor = e.Row.GetCellValue("DB_KR").Equals("Дт") ? ColorDt : ColorKt;
        }

        private static void gridLeft_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            if (e.Row == null || !e.Row.IsDataRow)
            {
                return;
            }

            Color operationBackground = Color.FromArgb(255, 235, 235, 235);

            // Only top-level rows are coloured. SYS1 must hold an Int32 equal to 1 to get the
            // grey, and any other value gives a fully transparent colour.
            if (e.Row.ParentRow == null)
            {
                e.Row.Appearance.BackColor = e.Row.GetCellValue("SYS1").Equals(1) ? operationBackground : Color.FromArgb(0, 0, 0, 0);
            }
        }

        ///<summary>Связывание визуального элемента управления с полем данных документа (размещения)</summary>
        private void BindData(Control control, string column, bool isOperation, string propertyName)
        {
            // Builds the binding path from the table and column. For example, column "NUM" with
            // isOperation true becomes "OPERATIONS.NUM".
            ControlUtils.BindData(control, propertyName, Data, string.Format("{0}.{1}", isOperation ? "OPERATIONS" : "PROVOD", column));
        }

        ///<summary>Обработка активации записи</summary>
        private void grid_AfterRowActivate(object sender, EventArgs e)
        {
            // The right part is refreshed for whichever row of the sending grid has just become
            // active.
            ShowRightPart(((UltraGrid)sender).ActiveRow);
        }

        #endregion

    }
}
