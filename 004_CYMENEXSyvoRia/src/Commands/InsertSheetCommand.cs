/*
 * Inserts new sheets in front of the active sheet, one for each selected sheet, inside a single UI
 * update batch, and decides whether insertion is allowed. InsertSheet passes a sheet type to
 * InsertSheetCore, which calls CreateNewSheet for each slot. UpdateUIStateCore gates the command
 * on CanInsertSheets and on workbook structure protection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using CYMENEX.Office;
using CYMENEX.Utils.Commands;
using CYMENEX.Utils.UICommandForm;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Localization;

namespace CYMENEX.SyvoRia.Commands
{
    #region InsertSheetCommand
    public class InsertSheetCommand : SpreadsheetMenuItemSimpleCommand
    {
        public InsertSheetCommand(ISpreadsheetControl control)
            : base(control)
        {
        }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.InsertSheet; } }
        public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_InsertSheet; } }
        public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_InsertSheetDescription; } }
        public override string ImageName { get { return "InsertSheet"; } }
        protected internal override void ExecuteCore()
        {
            InsertSheet();
        }
        protected internal virtual void InsertSheet()
        {
            InsertSheetCore(SheetType.RegularWorksheet);
        }
        /// <summary>
        /// Each new sheet goes to activeIndex + i, so the new sheets land in order before the
        /// active sheet and push it to the right. For example, with the active sheet at 2 and 3
        /// selected sheets, new sheets go to 2, 3 and 4 and the old active sheet moves to 5. The
        /// final assignment then selects index 2, the first new sheet.
        /// </summary>
        protected internal void InsertSheetCore(SheetType sheetType)
        {
            DocumentModel.BeginUpdateFromUI();
            try
            {
                InternalSheetBase activeSheet = DocumentModel.GetActiveSheetCore();
                int activeIndex = DocumentModel.SheetOrderCollection.IndexOf(activeSheet);
                List<InternalSheetBase> selectedSheets = DocumentModel.GetSelectedSheets();
                int selectedSheetCount = selectedSheets.Count;
                for (int i = 0; i < selectedSheetCount; i++)
                {
                    DocumentModel.SheetOrderCollection.Insert(activeIndex + i, CreateNewSheet(sheetType));
                }
                // Reads the old active sheet's shifted position so the model's active index points
                // at it again before the change notification is raised.
                int commandResult = DocumentModel.SheetOrderCollection.IndexOf(activeSheet);
                DocumentModel.SetActiveSheetIndexWithoutEvents(commandResult);
                DocumentModel.RaiseInnerActiveSheetChanged(DocumentModel.GetActiveSheetCore().Name, activeSheet.Name);

                DocumentModel.ActiveSheetIndex = activeIndex;
            }
            finally
            {
                DocumentModel.EndUpdateFromUI();
            }
        }
        /// <summary>
        /// The base version builds a worksheet; sheetType is passed so overrides can use it.
        /// </summary>
        protected virtual InternalSheetBase CreateNewSheet(SheetType sheetType)
        {
            return DocumentModel.CreateWorksheet();
        }
        protected override void UpdateUIStateCore(ICommandUIState state)
        {
            ApplyCommandRestrictionOnEditableControl(state, Options.InnerBehavior.Worksheet.Insert, CanInsertSheets());
            ApplyWorkbookProtection(state, WorkbookProtection.LockStructure);
        }
        /// <summary>
        /// The selected sheets, in the order returned, must hold consecutive positions: indices 1,
        /// 2, 3 pass, while 1, 3 or 3, 2 fail. The count check after the assert still returns false
        /// in release builds, where Debug.Assert does not run.
        /// </summary>
        protected internal bool CanInsertSheets()
        {
            if (InnerControl.IsInplaceEditorActive || DocumentModel.IsOperationActive)
                return false;
            List<InternalSheetBase> selectedSheets = DocumentModel.GetSelectedSheets();
            int count = selectedSheets.Count;
            Debug.Assert(count > 0);
            if (count <= 0)
                return false;
            SheetOrderCollection collection = DocumentModel.SheetOrderCollection;
            int prev = collection.IndexOf(selectedSheets[0]);
            for (int i = 1; i < count; i++)
            {
                if (collection.IndexOf(selectedSheets[i]) != prev + 1)
                    return false;
                prev++;
            }
            return true;
        }
    }
    #endregion
}
