/*
 * Keeps edit state for an operation document whose data set holds OPERATIONS, PROVOD (posting) and
 * ANALYTICS tables, and mirrors values chosen in ANALYTICS rows into matching columns of their
 * parent PROVOD row. ClearData reacts after the base clearing. If the account from PLAN_ACCOUNTS
 * is cleared on a posting, it deletes that side's analytics. If an analytic is cleared, it copies
 * the analytic row into the posting. CopyAnalytic, CopyKassa and CheckAndCopyAnalytic move a
 * dictionary value from one analytic row to another, then pass it on through CopyAnalyticToProvod.
 * Several paths cast View to ISmetaOperationView without a check, so the view must implement it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Allabex.Core.DomainObjects;
using Allabex.Core.Utils;
using Allabex.Core.Views.Events;
using Allabex.Core.Views.UI.Abstract;
using Allabex.Meta.DomainObjects;
using Allabex.Meta.Views;
using Allabex.Meta.Views.Objects;
using Allabex.Smeta.Common;
using Allabex.Smeta.DomainObjects.Constants;
using Allabex.Smeta.DomainObjects.Outcomes;
using Allabex.Smeta.Services;
using Allabex.Core.Utils.Extensions;
using Allabex.Meta.Views.Services;
using Allabex.Smeta.Views.UI;
using Allabex.Meta.Views.DictHolders;
using Allabex.Smeta.DomainObjects.Services;
#pragma warning disable 1591

namespace Allabex.Smeta.Views.Descriptors
{
    /// <summary>
    /// Outcome.Data must contain the PROVOD and ANALYTICS tables and the PROVOD relation for these
    /// methods to work, since tables and parent rows are looked up by name.
    /// </summary>
    public class SmetaOperationInfo : DocumentEditOutcomeInfo
    {
        public bool IsReadOnly { get; set; }

        public bool NeedToSave { get; set; }

        public Dictionary<string, object> ComboValues { get; set; }

        /// <summary>
        /// Returns the next order number for a row among its siblings. OPERATIONS rows are grouped
        /// by LINK_UP and numbered in ORDERS1, and rows of any other table by LINK_G1 and ORDERS2.
        /// The result is the highest sibling order plus one, or 1 when there are no ordered
        /// siblings. Example: siblings with orders 2 and 5 give 6.
        /// </summary>
        public static int GetOrder(DataRow dataRow)
        {
            var isOper = dataRow.Table.TableName == "OPERATIONS";
            var link = isOper ? "LINK_UP" : "LINK_G1";
            var order = isOper ? "ORDERS1" : "ORDERS2";
            // The row itself is excluded (DataRow equality is by reference), so its own current
            // order never raises the result; rows whose order is still DBNull are skipped too.
            var enum1 = dataRow.Table.AsEnumerable().Where(r => r[link].Equals(dataRow[link]) && (!r.Equals(dataRow)) && !(r[order] is DBNull));
            var result = 1;

            if (enum1.Any())
            {
                // Order values are converted with Convert.ToInt32, so they must be numeric.
                result += enum1.Max(r => Convert.ToInt32(r[order]));
            }

            return result;
        }

        public override void ClearData(DictionaryArguments dictionaryArguments)
        {
            // The base clearing runs first; the branches below only adjust related rows
            // afterwards.
            base.ClearData(dictionaryArguments);

            // Only the PLAN_ACCOUNTS dictionary on a posting row removes analytics; other PROVOD
            // dictionaries get no extra handling.
            if (dictionaryArguments.ControlSchema.TableName == "PROVOD" && dictionaryArguments.DictionaryCode == "PLAN_ACCOUNTS")
            {
                if (dictionaryArguments.ControlSchema.ControlDictionaryMethod != null)
                {
                    // RowIndex is the index of the posting row being edited in the PROVOD table.
                    var selectedIndex = dictionaryArguments.ControlStateInfo.RowIndex;
                    var linkG2 = Outcome.Data.Tables["PROVOD"].Rows[selectedIndex].FieldInt("LINK_G2");
                    // The side is read from the third parameter of the first dictionary method
                    // item: a value starting with "K_" means credit (DB_KR1 = 1), anything else
                    // debit (DB_KR1 = 0). Example: LINK_G2 = 12 on the credit side gives the
                    // filter "LINK_G2=12 AND DB_KR1=1".
                    var isKredit = dictionaryArguments.ControlSchema.ControlDictionaryMethod.Items[0].Param[2].Value.StartsWith("K_");

                    var analytics = Outcome.Data.Tables["ANALYTICS"];
                    var filter = string.Format("LINK_G2={0} AND DB_KR1={1}", linkG2, isKredit ? 1 : 0);
                    // Select returns an array, so removing rows from the table inside this loop
                    // does not disturb the iteration.
                    foreach (DataRow analyticRow in analytics.Select(filter))
                    {
                        analytics.Rows.Remove(analyticRow);
                    }
                    // Commits every pending change in the ANALYTICS table, not only the removals
                    // made here.
                    analytics.AcceptChanges();

                    var view = View as ISmetaOperationView;
                    if (view != null)
                    {
                        view.ShowAccountSettings(false, false);
                    }
                }
            }
            else if (dictionaryArguments.ControlSchema.TableName == "ANALYTICS")
            {
                //обработка для всех аналитик со сдвоенной непустой записью
                var selectedIndex = dictionaryArguments.ControlStateInfo.RowIndex;
                // The branch works for any dictionary on an ANALYTICS row; the row and its parent
                // posting are found through the PROVOD relation.
                var analyticRow = Outcome.Data.Tables[dictionaryArguments.ControlSchema.TableName].Rows[selectedIndex];
                var provodRow = analyticRow.GetParentRow("PROVOD");
                bool isKt = analyticRow["DB_KR"].Equals("Кт");
                // "Кт" in DB_KR selects prefix K and any other value selects D. Example: "Кт" with
                // AP_CODE KBK gives "K_KBK".
                var prefix = string.Format("{0}_{1}", isKt ? "K" : "D", analyticRow["AP_CODE"]);
                CopyAnalyticToProvod(prefix, provodRow, analyticRow);
            }
        }

        /// <summary>
        /// "Скопировать" КБК и КАЙ
        /// </summary>
        /// <param name="analyticRow">Заполненная аналитика КБК</param>
        /// <param name="apCode">аналитическая группа, которую будем "копировать" (=КБК)</param>
        /// <param name="prefix">Префикс для полей провода кт/дт</param>
        /// <param name="provodRow">Строка проводок</param>
        private void CopyKbkKayFo(DataRow analyticRow, string apCode, string prefix, DataRow provodRow, DictionaryArguments dictionaryArguments)
        {
            // Finds the one analytic row of group apCode on the same posting and side. If there
            // are none or several, nothing is changed.
            DataRow[] analyticRows = analyticRow.Table.Select(string.Format("LINK_G2={0} AND DB_KR1={1} AND AP_CODE='{2}'", analyticRow["LINK_G2"], analyticRow["DB_KR1"], apCode));
            if (analyticRows.Length == 1)
            {
                // The columns are read from the first selected dictionary record by group name.
                // Example: apCode "KBK" reads KBK_LINK, KBK_CODE and KBK_NAME.
                analyticRows[0]["DIC_LINK"] = dictionaryArguments.SelectedRecords[0][apCode + "_LINK"];
                analyticRows[0]["DIC_CODE"] = dictionaryArguments.SelectedRecords[0][apCode + "_CODE"];
                analyticRows[0]["DIC_NAME"] = dictionaryArguments.SelectedRecords[0][apCode + "_NAME"];

                CopyAnalyticToProvod(string.Format("{0}_{1}", prefix, apCode), provodRow, analyticRows[0]);
                 
                bool isKt = analyticRow["DB_KR"].Equals("Кт");
                // Looks for the same group on the opposite side of the posting, so the value can
                // also reach the paired account.
                var otherAccountAnalyticRow = GetOtherAccountAnalyticRow(analyticRows[0], isKt, apCode); 
                if (otherAccountAnalyticRow != null)
                {
                    // kbkType and otherKbkType are both 0 here. So when the other row's group is
                    // KBK, a selected record with a non-zero TYPE blocks the copy ((0 & 2) != 2),
                    // while one without TYPE passes. pKassaOther false also keeps an SGU group
                    // from being copied.
                    CheckAndCopyAnalytic(apCode, analyticRows[0], otherAccountAnalyticRow, isKt ? "D" : "K", dictionaryArguments.SelectedRecords[0], 0, 0, false, otherAccountAnalyticRow);
                }
            }

        }

        private DataRow GetOtherAccountAnalyticRow(DataRow analyticRow, bool isKt, string apCode)
        {
            // The opposite side is found by DB_KR1: a credit row (isKt true) looks for DB_KR1 = 0,
            // a debit row for DB_KR1 = 1. Null is returned unless exactly one row matches.
            DataRow[] otherAccountAnalyticRows = analyticRow.Table.Select(string.Format("LINK_G2={0} AND DB_KR1={1} AND AP_CODE='{2}'", analyticRow["LINK_G2"], isKt ? 0 : 1, apCode));
            if (otherAccountAnalyticRows.Length == 1)
            {
                return otherAccountAnalyticRows[0];
            }
            return null;
        }

        /// <summary>
        /// Writes the analytic's DIC_LINK into the posting column named by code. That column must
        /// exist, because the DataRow indexer throws for an unknown column. Name, code, REV and
        /// COMM columns are filled only where the posting table has them.
        /// </summary>
        public  void CopyAnalyticToProvod(string code, DataRow provodRow, DataRow analyticRow)
        {
              // Commits the analytic row's pending edits before its values are copied out; the
              // posting row is committed the same way at the end.
              analyticRow.AcceptChanges();
              provodRow[code] = analyticRow["DIC_LINK"];
              //для PROVOD.DEP_ACC полей нет, поэтому в псевдониме (совпадает с кодом аналитической группы) заменяем _DEP_ACC на _DA
              if (code.Contains("_DEP_ACC"))
              {
                  // Only the optional columns use the replaced code; the link above still goes to
                  // the original column. Example: "K_DEP_ACC" writes the link to K_DEP_ACC and the
                  // name to K_DA_NAME.
                  code = code.Replace("_DEP_ACC", "_DA");
              }

              if (provodRow.Table.Columns.Contains(code + "_NAME"))
              {
                  provodRow[code + "_NAME"] = analyticRow["DIC_NAME"];
              }
              if (provodRow.Table.Columns.Contains(code + "_CODE"))
              {
                  provodRow[code + "_CODE"] = analyticRow["DIC_CODE"];
              }
              if (provodRow.Table.Columns.Contains(code + "_REV"))
              {
                  provodRow[code + "_REV"] = analyticRow["REV"];
              }
              if (provodRow.Table.Columns.Contains(code + "_COMM"))
              {
                  provodRow[code + "_COMM"] = analyticRow["COMM"];
              }
              provodRow.AcceptChanges();
        }

        /// <summary>
        /// Builds the same K_ or D_ prefix as the ANALYTICS branch of ClearData, taking side and
        /// group from the analytic row itself.
        /// </summary>
        public void CopyAnalyticToProvod(DataRow analyticRow)
        {
            DataRow provodRow = analyticRow.GetParentRow("PROVOD");
            bool isKt = analyticRow["DB_KR"].Equals("Кт");
            var prefix = string.Format("{0}_{1}", isKt ? "K" : "D", analyticRow["AP_CODE"]); 
            CopyAnalyticToProvod(prefix,provodRow, analyticRow);
        }

        /// <summary>
        /// Функция для проверки необходимости копирования аналитики между двумя парными счетами в кассовую операцию, для одной пары аналитик ПАРНЫХ счетов
        /// </summary>
        /// <param name="apCode">Код аналитической группы</param>
        /// <param name="analyticRow">Аналитика с измененной строкой</param>
        /// <param name="otherAccountAnalyticRow">Аналитика с той же группой для парного счета</param>
        /// <param name="prefix">префикс для строки 1 базовая для формирования строки провод в зависимости от типа аналитики</param>
        /// <param name="selectedRecord">Выбранная строка справочника КБК (если есть)</param>
        /// <param name="kbkType">Тип выбранной строки справочника КБК (если есть)</param>
        /// <param name="otherKbkType">Тип строки аналитики КБК парного счета (если есть)</param>
        private void CheckAndCopyAnalytic(string apCode, DataRow analyticRow, DataRow otherAccountAnalyticRow, string prefix, Dictionary<string, object> selectedRecord, int kbkType, int otherKbkType, bool pKassaOther, DataRow otherAccountRow)
        {
            // With no paired analytic row there is nothing to copy into.
            if (otherAccountAnalyticRow == null)
            {
                return;
            }
            // While the view reports manual control, copy stays false and nothing is copied.
            var isManualControll= ((ISmetaOperationView)View).IsManualControl;
            string otherAccountAnalyticCode = otherAccountAnalyticRow["AP_CODE"].ToString();    
            //копируем или нет аналитику в случае, когда другая аналитика равна null
            DataRow provodRow = analyticRow.GetParentRow("PROVOD");
            bool copy = false;

            if (!isManualControll)
            {
                // Groups KBK and AP2 are always copied, SGU only when pKassaOther is true, and EKR
                // never, because it is set to true and then reset. Any other group is copied only
                // when the paired row's DIC_LINK is null, DBNull, empty or 0, so an existing value
                // is not overwritten.
                if (apCode == "KBK" || apCode == "EKR" || apCode == "AP2" || apCode == "SGU")
                {
                    if (apCode != "SGU" || pKassaOther)
                    {
                        copy = true;
                    }

                    if (apCode == "EKR")
                    {
                        copy = false;
                    } 
                }
                else if (Allabex.Core.Utils.Utils.IsNullOrDBNullOrEmpty(otherAccountAnalyticRow["DIC_LINK"]) ||
                    otherAccountAnalyticRow.FieldInt("DIC_LINK") == 0)
                {
                    copy = true;
                }
            }

            // This check reads the paired row's AP_CODE, not apCode.
            if (copy && otherAccountAnalyticCode.Equals("KBK"))
            {
                if (selectedRecord != null && selectedRecord.ContainsKey("TYPE"))
                {
                    var selRecType = Convert.ToInt32(selectedRecord["TYPE"]);

                    // Every bit of the selected TYPE must be present in both KBK types. Example:
                    // TYPE 2, kbkType 3, otherKbkType 1 gives 1 & 2 = 0, which is not 2, so
                    // nothing is copied.
                    if ((otherKbkType & selRecType) != selRecType || (kbkType & selRecType) != selRecType)
                    {
                        copy = false;
                    }
                }
                else if (otherKbkType != kbkType)
                {
                    copy = false;
                }
            }

            if (copy)
            {
                // The value goes from the changed row to the paired one. checkAllowChange is true
                // so the view can still refuse the target row.
                this.CopyAnalytic(analyticRow, otherAccountAnalyticRow, provodRow, prefix, true);
            }
        }

        public void CopyKassa(string fromApCode, string toApCode, DataRow analyticRow, DataRow provodRow, string apCode, string prefix, bool pKassa)
        {
            // Acts only when the changed group is fromApCode. It then copies into the single
            // toApCode analytic on the same posting and side; zero or several matches leave
            // everything unchanged.
            if (apCode.Equals(fromApCode))
            {
                
                string filter = string.Format("LINK_G2={0} AND DB_KR1={1} AND AP_CODE='{2}'", analyticRow["LINK_G2"],  analyticRow["DB_KR1"], toApCode);
                DataRow[] toAnalyticRows = Outcome.Data.Tables["ANALYTICS"].Select(filter);
                if (toAnalyticRows.Length == 1)
                {
                    DataRow toAnalyticRow = toAnalyticRows[0];
                    this.CopyAnalytic(analyticRow, toAnalyticRow, provodRow, prefix, true);
                }
            }
        }

        public void CopyAnalytic(DataRow fromRow, DataRow toRow, DataRow provodRow, string prefix, bool checkAllowChange)
        {
            // When checkAllowChange is true, the view's AllowChangeAnalyticRow decides whether
            // toRow may be changed; a refusal leaves both rows and the posting untouched.
            if (checkAllowChange && !((ISmetaOperationView)View).AllowChangeAnalyticRow(toRow))
            {
                return;
            }
            toRow["DIC_LINK"] = fromRow["DIC_LINK"];
            toRow["DIC_CODE"] = fromRow["DIC_CODE"];
            toRow["DIC_NAME"] = fromRow["DIC_NAME"];
            // The posting column is built from the prefix and the target's group. Example: prefix
            // "D" and AP_CODE "KBK" give D_KBK.
            var code = string.Format("{0}_{1}", prefix, toRow["AP_CODE"]);
            this.CopyAnalyticToProvod(code, provodRow, toRow);
        }
    }
}
