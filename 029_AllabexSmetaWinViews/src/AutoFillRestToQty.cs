/*
 * Runs a macro step that writes values into destination columns of chosen rows in a document's
 * relational outcome, then recalculates quantity and sum fields for each row it touches. The
 * source and destination lists are comma-separated and paired by position. A source entry with
 * exactly one dot is read as a table.column cell reference, and any other entry is written as a
 * literal. The rows are the checked ones, or, if the user agrees, all rows or those matching an
 * optional filter. Data-change notifications are off while writing, and each return path signals
 * step completion so the macro sequence continues.
 */
using System;
using System.Linq;

using System.Data;

using Allabex.Core;
using Allabex.Core.Data;
using Allabex.Core.DomainModels;
using Allabex.Core.DomainModels.DataAdapters;
using Allabex.Core.DomainModels.Documents;
using Allabex.Core.DomainModels.MacroSystem;
using Allabex.Core.Views;
using Allabex.TasksProvider;
using Allabex.TasksProvider.Attributes;
using Allabex.TasksProvider.Models;
using Allabex.TasksProvider.Views;

using Allabex.Smeta.DomainControllers;
using Allabex.Smeta.DomainModels;
using Allabex.Smeta.DomainModels.Tasks;
using Allabex.Smeta.DomainModels.Tasks.Macros;
using Allabex.Smeta.Utils;
using Allabex.Smeta.Utils.Vo;
using Allabex.Smeta.DomainObjects;

using Allabex.Smeta.DomainControllers.Tasks.MacrosWrapperClasses;
using Allabex.Smeta.DomainControllers.Tasks.MacrosWrapperClasses.Inventorization;
using Allabex.Smeta.DomainControllers.Tasks.MacrosWrapperClasses.FIM;

using Allabex.Core.DomainObjects;
using Allabex.Core.DomainControllers.Macro;
using Allabex.Core.Utils;
using Allabex.Core.WinViews.KSControls;
using Allabex.Core.DomainModels.Events;

namespace Allabex.Smeta.WinViews
{
    //Description:	Автозаполнение ячеек на оставшийся объем
    public class AutoFillRestToQty
    {
        [Task("AutoFillRestToQty")]
        public static void Execute(IBaseDocumentEditView view, MacroSequence macro)
        {
            IDocumentEditModel model = (IDocumentEditModel)macro.DocumentModel;
            
            // Without an edit model there is no outcome data to fill, so the step just completes.
            if(model == null)
            {
                MacroFunctionsManager2.InvokeStepComplete(macro);
                return;
            }

            //source colums 
            string sSourceColumns = macro.TryGetStringArgument("X_SRCCONTROLSNAMES");
            
            //destination colums 
            string sDestColumns = macro.TryGetStringArgument("X_DESTCONTROLSNAMES");

            //qty
            string sQty = macro.TryGetStringArgument("X_QTY");

            //qty rest
            string sQtyRest = macro.TryGetStringArgument("X_QTY_REST");

            //price
            string sPrice = macro.TryGetStringArgument("X_PRICE");

            //summa
            string sSumma = macro.TryGetStringArgument("X_SUMMA");

            //summa rest
            string sSummaRest = macro.TryGetStringArgument("X_SUMMA_REST");

            //use nds
            string sUseNDS = macro.TryGetStringArgument("X_USE_NDS");

            //summa nds
            string sSummaNDS = macro.TryGetStringArgument("X_SUMMA_NDS");

            //linkrow
            string sLinkRow = macro.TryGetStringArgument("X_LINKROW");

            object advFilter = macro.TryGetArgument("X_FILTER"); 
            

            macro.ClearMacroArguments("X_SRCCONTROLSNAMES", "X_DESTCONTROLSNAMES");

            DataSet dataSet = ((RelationalOutcome)model.Outcome).Data;           
            // The table name comes from the first entry's prefix before the dot. For example,
            // "T1.QTY,T1.PRICE" gives "T1", which MacroUtils.GetTableIndex turns into a table
            // index.
            string tableSourseName = sSourceColumns.Split(',')[0].Split('.')[0];
            
            string tableDestName = sDestColumns.Split(',')[0].Split('.')[0];
            //имя таблицы аутлета
            string outcomeTableName = ((RelationalOutcome)model.Outcome).Data
                                .Tables[MacroUtils.GetTableIndex(tableSourseName)]
                                .TableName;
            //имя таблицы из закладки
            string selectedTableName = ((RelationalOutcome)model.Outcome).Data
                                .Tables[MacroUtils.GetTableIndex(tableDestName)]
                                .TableName;



            // Rows are read and written in the same outcome table, so both lists must resolve to
            // one non-empty table name.
            if (string.IsNullOrEmpty(outcomeTableName) || outcomeTableName != selectedTableName)  // если таблицы имеют разные имена
            {                
                MacroFunctionsManager2.InvokeStepComplete(macro);
                return;
            }

            if (dataSet.Tables[outcomeTableName].Rows.Count == 0 || dataSet.Tables[selectedTableName].Rows.Count == 0)
            {
                MacroFunctionsManager2.InvokeStepComplete(macro);
                return;
            }

            // This expects the outcome table to have a CHECKED column. Checked rows take priority
            // over the filter and the whole table.
            DataRow[] checkRows = dataSet.Tables[outcomeTableName].Select("CHECKED=1");
            // Если не было отмечено ни одной записи
            if (checkRows.Length == 0 && ChooseBox.Show("В списке не отмечено ни одной записи. Применить ко всем записям?", "Внимание", ChooseBoxButtons.YesNo, ChooseIcons.Question) != ChooseBoxDialogResult.Yes)
            {
                MacroFunctionsManager2.InvokeStepComplete(macro);
                return;              
            }
            // Edits below are made with the model's data-changing subscription off, and it is
            // restored after AcceptChanges.
            model.UnsubscribeFromDataChanging();
            DataRow[] drs = null;
            if (checkRows.Length != 0)
            {
                drs = checkRows;
            }
            else if (advFilter == null)
            {
                drs = dataSet.Tables[outcomeTableName].Select();
            }
            else
            {
                // The filter argument is cast to KSAdapterClass, and its IncomingString is used as
                // a DataTable.Select expression.
                drs = dataSet.Tables[outcomeTableName].Select(((KSAdapterClass)advFilter).IncomingString);
            }

            foreach (DataRow dr in drs)
            {
                foreach(var item in sDestColumns.Split(','))
                {
                    // IndexOf returns the first match, so a destination listed twice uses the
                    // source paired with its first occurrence both times. The source list needs at
                    // least as many entries as the destination list.
                    int i = sDestColumns.Split(',').ToList().IndexOf(item);
                    // The table prefix is stripped, so "T1.QTY" becomes "QTY" and a bare "QTY" is
                    // kept as is.
                    string destColumnName = sDestColumns.Split(',')[i].Split('.').Length == 1 ? sDestColumns.Split(',')[i] : sDestColumns.Split(',')[i].Split('.')[1];
                    // "T1.REST" is read from the current row's position in the outcome table. A
                    // plain "0" or a three-part name is written as the literal string.
                    object Value = sSourceColumns.Split(',')[i].Split('.').Length != 2 ? sSourceColumns.Split(',')[i] :
                        MacroUtils.GetValue(model.Outcome as RelationalOutcome, dataSet.Tables[outcomeTableName].Rows.IndexOf(dr), sSourceColumns.Split(',')[i]);

                    MacroUtils.SetCellValue(dr, destColumnName, Value);
                    // The row is flagged through UPD because AcceptChanges below clears the
                    // DataRow change state.
                    MacroUtils.SetCellValue(dr, "UPD", 1);  // Устанавливаем UPD для записи в Спецификации

                    int index = dataSet.Tables[outcomeTableName].Rows.IndexOf(dr);
                    // The recalculation runs once per destination column for each row, using the
                    // row's current index.
                    CalculateSummaMz.EvaluateQtySC(model, view, outcomeTableName, sQty, sQtyRest, sPrice, sSumma, sSummaRest, sUseNDS, sSummaNDS, sLinkRow, 0, "", "", "", "", index);
                }
            }

            // Committing resets every modified row to Unchanged, so the written values become the
            // table's baseline.
            dataSet.Tables[outcomeTableName].AcceptChanges();
            model.SubscribeToDataChanging();
            
            // This only applies when the view is the WinForms document editor and the table has a
            // KSGrid2 grid. In that case the grid's active cell, if any, is marked selected.
            if (view as Core.WinViews.UI.DocumentEditView is Core.WinViews.UI.DocumentEditView formView)
            {
                if (formView.GetGridControl(outcomeTableName) as KSGrid2 is KSGrid2 grid)
                {
                    if (grid.UltraGrid.ActiveCell != null)
                        grid.UltraGrid.ActiveCell.Selected = true;
                }
            }

            MacroFunctionsManager2.InvokeStepComplete(macro);
        }
    }
}
