/*
 * Turns the quantities of a converted document into rows of its parent TREB document's CTABLE.
 * Each row of the source's second table is crossed with each measure row of its third table, and
 * one target row is made for every non-zero quantity. The parent model is found in the model depot
 * from the parent identifier's object code and link, and its CTABLE is replaced in full.
 */
using Allabex.Core.Data;
using Allabex.Core.DomainControllers.Macro;
using Allabex.Core.DomainModels.Documents;
using Allabex.Core.DomainModels.MacroSystem;
using Allabex.Core.DomainModels.Storage;
using Allabex.Core.DomainObjects.OutcomeIdentifiers;
using Allabex.Core.Views.UI.Abstract;
using Allabex.Smeta.DomainControllers.Presenters;
using System;
using System.Data;
using System.Windows.Forms;
using Allabex.Core.Utils;
using Allabex.TasksProvider.Attributes;
using Allabex.Utilities;

namespace Allabex.Smeta.WinViews
{
    /// <summary>
    /// Сохранение конвертированного ТРЕБ при импорте ТРЕБ/ПВ из ХИП/МКУ.
    /// </summary>
    public static class MenuTrebSave
    {
        /// <summary>
        /// Works from a macro or from a direct call. With a macro, its document model and view
        /// replace the passed arguments; without one, documentEditModel must be given and view is
        /// used as passed; with neither, nothing happens.
        /// </summary>
        public static void Execute(MacroSequence macro, IModelDepot modelDepot, IDocumentEditModel documentEditModel, IView view)
        {
            DocumentEditIdentifier identifier = null;

            if(macro != null)
            {
                identifier = ((IDocumentEditModel)macro.DocumentModel).OutcomeIdentifier;
                documentEditModel = (IDocumentEditModel)macro.DocumentModel;
                view = macro.GetView();
            }

            if (macro == null && documentEditModel != null)
                identifier = documentEditModel.OutcomeIdentifier;
            else if (macro == null && documentEditModel == null)
                return;

            var treb = (DocumentEditIdentifier)identifier.ParentIdentifier;
            var modelKey = SmetaDocumentEditUtils.FindModelKey(treb.ObjectCode, treb.Link);
            var trebDocumentModel = (IDocumentEditModel)modelDepot.Get(modelKey);

            var table = documentEditModel.Outcome.Data.Tables[1];
            var measureTable = documentEditModel.Outcome.Data.Tables[2];
            var trebTable = trebDocumentModel.Outcome.Data.Tables["CTABLE"];
            // Clearing first makes the result a replacement rather than an append.
            trebTable.Clear();

            // New rows get link keys 0, -1, -2 and so on; for example, two data rows and three
            // measures with four non-zero cells give links 0 through -3.
            var linkCounter = 0;
            foreach (DataRow row in table.Rows)
            {
                foreach (DataRow measureRow in measureTable.Rows)
                {
                    // The measure row's qty field holds the name of the data-row column that
                    // carries this measure's quantity.
                    var col = measureRow["qty"].ToString();

                    // DBNull, empty or zero quantities create no row; the cast requires the column
                    // to hold decimal values.
                    if (!Utils.IsDBNullOrEmpty(row[col]) && (decimal)row[col] != 0m)
                    {
                        var trebRow = trebTable.NewRow();
                        trebRow["CHECKED"] = 0;
                        trebRow["LINK"] = linkCounter--;
                        trebRow["LINK_UP"] = measureRow["LINK"];
                        trebRow["LINK_TABLE_ROW"] = row["LINK_TABLE_ROW"];
                        trebRow["QTY"] = row[col];
                        trebRow["INV_LINK"] = row["INV_LINK"];
                        trebRow["INV_CODE"] = row["INV_CODE"];
                        trebRow["INV_NAME"] = row["INV_NAME"];
                        trebRow["INV_TYPE"] = row["INV_TYPE"];
                        // Code columns such as KL_KBK_CODE are copied only when both tables have
                        // them, while link columns are copied unconditionally and must exist on
                        // both sides.
                        if (trebRow.Table.Columns.Contains("KL_KBK_CODE") &&
                            row.Table.Columns.Contains("KL_KBK_CODE"))
                        {
                            trebRow["KL_KBK_CODE"] = row["KL_KBK_CODE"];
                        }

                        trebRow["KL_KBK_LINK"] = row["KL_KBK_LINK"];
                        trebRow["KAU_LINK"] = row["KAU_LINK"];
                        if (trebRow.Table.Columns.Contains("KAU_CODE") &&
                            row.Table.Columns.Contains("KAU_CODE"))
                        {
                            trebRow["KAU_CODE"] = row["KAU_CODE"];
                        }

                        trebRow["name_um"] = row["name_um"];
                        trebRow["PRICE"] = row["PRICE"];
                        // SUMMA is price times quantity rounded to two places with decimal
                        // banker's rounding: 10.005 times 1 gives 10.00.
                        trebRow["SUMMA"] = Math.Round((decimal)row["PRICE"] * (decimal)row[col], 2);
                        if (trebRow.Table.Columns.Contains("sfin_code"))
                            trebRow["sfin_code"] = row["sfin_code"];
                        trebRow["SFIN_LINK"] = row["SFIN_LINK"];
                        trebRow["EKR_LINK"] = row["EKR_LINK"];
                        trebRow["EMP_LINK"] = row["EMP_LINK"];
                        trebRow["AP1_LINK"] = row["AP1_LINK"];
                        if (trebRow.Table.Columns.Contains("AP2_CODE") && row.Table.Columns.Contains("AP2_CODE"))
                        {
                            trebRow["AP2_CODE"] = row["AP2_CODE"];
                        }

                        trebRow["AP2_LINK"] = row["AP2_LINK"];
                        if (trebRow.Table.Columns.Contains("SUB_CODE") && row.Table.Columns.Contains("SUB_CODE"))
                        {
                            trebRow["SUB_CODE"] = row["SUB_CODE"];
                        }

                        if (trebRow.Table.Columns.Contains("SUB_LINK") && row.Table.Columns.Contains("SUB_LINK"))
                        {
                            trebRow["SUB_LINK"] = row["SUB_LINK"];
                        }

                        trebRow["AP3_LINK"] = row["AP3_LINK"];
                        trebRow["DEP_LINK"] = row["DEP_LINK"];
                        trebRow["QTY_REST"] = row["QTY_REST"];
                        trebRow["DEP_ACC_LINK"] = row["DEP_ACC_LINK"];

                        trebTable.Rows.Add(trebRow);
                    }
                }
            }

            // Accepting the new rows marks them unchanged in the parent model.
            trebTable.AcceptChanges();

            if(macro != null)
            {
                MacroFunctionsManager2.InvokeStepComplete(macro);
            }

            // The converted document's changes are accepted before its view is closed; the close
            // call is not awaited.
            documentEditModel.AcceptChanges();
            view.CloseViewAsync();

        }
    }
}
